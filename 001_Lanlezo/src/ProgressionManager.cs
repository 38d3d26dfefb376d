/*
 * Drives unlock columns from two IntVariable counters, main and sub. Start subscribes to both,
 * hides every column past index 0, and replays the unlocks up to the stored values. Each increment
 * drops a pooled "Max UnlockColumn" with a DOTween jump at the reached entry's stack position,
 * then shows the next two entries' columns and gives them the same variable and stack position.
 * Sub steps act only on multiples of 3 below 60. Done flags stop an entry from being handled
 * twice; AddProgression is a separate threshold path over _unlockChecks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Obvious.Soap;
using DG.Tweening;

public class ProgressionManager : Singleton<ProgressionManager>
{
    [SerializeField] private GameObject _beginMoneyStack;
    /// <summary>
    /// Starts at 0 on every load and is not saved.
    /// </summary>
    private int _currentProgression;
    /// <summary>
    /// Used only by AddProgression and checked in array order.
    /// </summary>
    [SerializeField] private UnlockCheck[] _unlockChecks;

    [SerializeField] private IntVariable _mainProgress, _subProgress;
    [SerializeField]
    private List<UnlockCheck> _mainUnlocks;
    [SerializeField]
    private List<UnlockCheck> _subUnlocks;

    public int NursesUnlocked;

    public IntVariable MainProgress => _mainProgress;

    protected override void Awake()
    {
        base.Awake();
    }

    private void Start()
    {
        // Each increment of a variable reruns the matching unlock step, until this manager goes.
        _subProgress.OnValueChanged += OnSubProgressUpdate;
        _mainProgress.OnValueChanged += OnMainProgressUpdate;

        // Index 0 is left as placed in the scene.
        for (int i = 1; i < _mainUnlocks.Count; i++)
        {
            _mainUnlocks[i].Column.gameObject.SetActive(false);
        }

        for (int i = 1; i < _subUnlocks.Count; i++)
        {
            _subUnlocks[i].Column.gameObject.SetActive(false);
        }

        InitialUnlock();
    }

    /// <summary>
    /// The variables are assets that outlive the scene.
    /// </summary>
    private void OnDestroy()
    {
        _subProgress.OnValueChanged -= OnSubProgressUpdate;
        _mainProgress.OnValueChanged -= OnMainProgressUpdate;
    }

    private void InitialUnlock()
    {
        // Replays steps 1 through Value, showing step i and i+1 and marking i done. With Value 3
        // and six entries, columns 1 to 4 show and 1 to 3 are done. The list must be longer than
        // Value.
        for (int i = 1; i <= _mainProgress.Value; i++)
        {
            if (!_mainUnlocks[i].Done)
            {
                _mainUnlocks[i].Column.SetActive(true);

                // The last entry has no following column to show.
                if (i != _mainUnlocks.Count - 1)
                {
                    if (_mainUnlocks[i + 1].Column != null)
                    {
                        _mainUnlocks[i + 1].Column.SetActive(true);
                    }
                }

                _mainUnlocks[i].Done = true;
            }
        }

        // Unlike OnSubProgressUpdate, this replay handles every sub step, not only the multiples
        // of 3.
        for (int i = 1; i <= _subProgress.Value; i++)
        {
            if (!_subUnlocks[i].Done)
            {
                _subUnlocks[i].Column.SetActive(true);

                if (i != _subUnlocks.Count - 1)
                {
                    if (_subUnlocks[i + 1].Column != null)
                    {
                        _subUnlocks[i + 1].Column.SetActive(true);
                    }
                }

                _subUnlocks[i].Done = true;
            }
        }
    }

    [ContextMenu("UpdateProgressMain")]
    public void UpdateProgressMain()
    {
        _mainProgress.IncrementValue(1);
    }

    private void OnMainProgressUpdate(int value)
    {
        // Reads the entry at the variable's value after the increment.
        UnlockCheck main = _mainUnlocks[_mainProgress.Value];
        Debug.Log("Unlocking" + main.Column.name);

        if (!main.Done)
        {
            Vector3 targetPos;
            // stackPosition must have a child named "Stack010".
            Vector3 tempPos = main.stackPosition.transform.Find("Stack010").transform.position;
            // X is mirrored, and the column starts 70 units above: Stack010 at (4, 0, 9) gives a
            // landing point of (-4, 0, 9) and a start of (-4, 70, 9); one jump of power 10 takes
            // 0.5 s, then Dissolve runs.
            tempPos.x *= -1;
            targetPos = tempPos;
            targetPos.y += 70;
            var col = PoolManager.Instance.GetObject("Max UnlockColumn");
            col.transform.SetPositionAndRotation(targetPos, main.stackPosition.transform.localRotation);
            col.GetComponent<Unlock>().progression = _mainProgress;
            col.GetComponent<Unlock>().stackPosition = main.stackPosition;
            col.transform.DOJump(tempPos, 10, 1, .5f).onComplete = () => col.GetComponent<Unlock>().Dissolve();

            // Shows the next column after a bounds check and a null check on the entry.
            if (_mainProgress.Value + 1 < _mainUnlocks.Count && _mainUnlocks[_mainProgress.Value + 1] != null)
            {
                _mainUnlocks[_mainProgress.Value + 1].Column.SetActive(true);
                _mainUnlocks[_mainProgress.Value + 1].Column.GetComponent<Unlock>().progression = _mainProgress;
                _mainUnlocks[_mainProgress.Value + 1].Column.GetComponent<Unlock>().stackPosition = main.stackPosition;
            }


            // The column after that is shown as well, with only a bounds check.
            if (_mainProgress.Value + 2 < _mainUnlocks.Count)
            {
                _mainUnlocks[_mainProgress.Value + 2].Column.SetActive(true);
                _mainUnlocks[_mainProgress.Value + 2].Column.GetComponent<Unlock>().progression = _mainProgress;
                _mainUnlocks[_mainProgress.Value + 2].Column.GetComponent<Unlock>().stackPosition = main.stackPosition;

            }

            
            main.Done = true;
        }
    }

    [ContextMenu("UpdateProgressSub")]
    public void UpdateProgressSub()
    {
        _subProgress.IncrementValue(1);
    }

    private void OnSubProgressUpdate(int value)
    {
        List<UnlockCheck> ucList;

        // Handles values 3, 6 and so on up to 57; all other values return at once.
        if (_subProgress.Value % 3 == 0 && _subProgress.Value < 60)
            ucList = _subUnlocks;
        else
            return;

        UnlockCheck uc = ucList[_subProgress.Value];
        Debug.Log("Unlocking" + uc.Column.name);

        if (!uc.Done)
        {
            Vector3 targetPos;
            Vector3 tempPos = uc.stackPosition.transform.Find("Stack010").transform.position;
            tempPos.x *= -1;
            targetPos = tempPos;
            targetPos.y += 70;
            var col = PoolManager.Instance.GetObject("Max UnlockColumn");
            col.transform.SetPositionAndRotation(targetPos, uc.stackPosition.transform.localRotation);
            col.GetComponent<Unlock>().progression = _subProgress;
            col.GetComponent<Unlock>().stackPosition = uc.stackPosition;
            col.transform.DOJump(tempPos, 10, 1, .5f).onComplete = () => col.GetComponent<Unlock>().Dissolve();

            if (_subProgress.Value + 1 < ucList.Count && ucList[_subProgress.Value + 1] != null)
            {
                ucList[_subProgress.Value + 1].Column.SetActive(true);
                ucList[_subProgress.Value + 1].Column.GetComponent<Unlock>().progression = _subProgress;
                ucList[_subProgress.Value + 1].Column.GetComponent<Unlock>().stackPosition = uc.stackPosition;
            }
                

            if(_subProgress.Value + 2 < ucList.Count)
            {
                ucList[_subProgress.Value + 2].Column.SetActive(true);
                ucList[_subProgress.Value + 2].Column.GetComponent<Unlock>().progression = _subProgress;
                ucList[_subProgress.Value + 2].Column.GetComponent<Unlock>().stackPosition = uc.stackPosition;

            }

            
            uc.Done = true;
        }
    }

    /// <summary>
    /// The total adds up across calls. Entries are walked in order and the walk stops at the first
    /// target above the total, so targets must ascend: with targets 10, 20 and 30 and a total of
    /// 25, the first two show.
    /// </summary>
    public void AddProgression(int value)
    {
        _currentProgression += value;

        for (int i = 0; i < _unlockChecks.Length; i++)
        {
            UnlockCheck uc = _unlockChecks[i];
            if (uc.ProgressTarget > _currentProgression)
                return;

            uc.Done = true;
            uc.Column.SetActive(true);
        }

    }

    /// <summary>
    /// Only counts; nothing is spawned here.
    /// </summary>
    public void NurseUnlock()
    {
        NursesUnlocked++;
        // MergeManager.Instance.SpawnNurse(NursesUnlocked);
    }
}
