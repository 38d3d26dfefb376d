// Stand-in for Obvious.Soap's ScriptableVariable<T> and its IntVariable/BoolVariable assets: a value asset that raises
// OnValueChanged when its value changes; a saved one (_saved) loads in OnEnable and saves each change through PlayerPrefs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Obvious.Soap
{
    public abstract class ScriptableVariable<T> : ScriptableObject
    {
        [SerializeField] protected T _value;
        [SerializeField] protected bool _saved;
        [SerializeField] protected string _persistentId = "";

        public event Action<T> OnValueChanged;

        public T Value
        {
            get => _value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value))
                    return;
                _value = value;
                if (_saved)
                    Save();
                OnValueChanged?.Invoke(value);
            }
        }

        protected virtual void OnEnable()
        {
            if (_saved)
                Load();
        }

        /// <summary>Writes the value as JSON to PlayerPrefs under the asset's name joined with _persistentId.</summary>
        public virtual void Save() => PlayerPrefs.SetString(name + _persistentId, SoapUtils.ToJson(_value));

        public virtual void Load()
        {
            if (PlayerPrefs.HasKey(name + _persistentId))
                Value = SoapUtils.FromJson<T>(PlayerPrefs.GetString(name + _persistentId));
        }

        public static implicit operator T(ScriptableVariable<T> variable) => variable.Value;
    }

    public class IntVariable : ScriptableVariable<int>
    {
        public void IncrementValue(int amount) => Value += amount;
    }

    public class BoolVariable : ScriptableVariable<bool>
    {
    }
}
