/*
 * Turns upgrade levels into the speed and income multipliers that other code reads. Awake resets
 * every level variable to 0 and loads the level-0 multipliers. While the component is enabled, a
 * change to the player or staff speed or treatment level rereads that level's entry from its list.
 * Income is the product of the player's treatment and move multipliers and is refreshed when
 * either changes. The staff count is looked up on demand from the employ level and is not cached.
 */
using System;
using Obvious.Soap;
using Unity.Mathematics;
using UnityEngine;

public class UpgradeManager : Singleton<UpgradeManager>
{
    
    #region  ----- Serializable Fields -----
		[SerializeField] private IntVariable curLvSpeed;
		[SerializeField] private IntVariable curLvTreatmentSpeed;
		[SerializeField] private IntVariable curLvSpeedStaff;
		[SerializeField] private IntVariable curLvTreatmentSpeedStaff;
		[SerializeField] private ScriptableListFloat lvSpeedData;
		[SerializeField] private ScriptableListFloat lvTreatmentSpeedData;
		[SerializeField] private ScriptableListFloat lvSpeedDataStaff;
		[SerializeField] private ScriptableListFloat lvTreatmentSpeedDataStaff;
		[SerializeField] private IntVariable curLvEmployStaff;
		[SerializeField] private ScriptableListInt lvEmployDataStaff;
    #endregion

    #region ----- Private Fields -----
		
		private float _moveSpeedMultiplier;
		private float _treatmentSpeedMultiplier;
		private float _moveSpeedStaffMultiplier;
		private float _treatmentSpeedStaffMultiplier;
		/// <summary>
		/// Kept equal to treatment times move speed: 1.2 and 1.5 give 1.8. Staff levels never
		/// change it.
		/// </summary>
		private float _incomeMultiplier;
    
    #endregion

    #region ----- Public Properties -----
		
		public float MoveSpeedMultiplier => _moveSpeedMultiplier;
		public float TreatmentSpeedMultiplier => _treatmentSpeedMultiplier;
		public float StaffMoveSpeedMultiplier => _moveSpeedStaffMultiplier;
		public float StaffTreatmentSpeedMultiplier => _treatmentSpeedStaffMultiplier;
		public float IncomeMultiplier => _incomeMultiplier;
		/// <summary>
		/// How many staff work at the employ level bought, e.g. 1, 2, 3 for levels 0, 1, 2.
		/// </summary>
		public int StaffCount => lvEmployDataStaff.Value[curLvEmployStaff];
		
    #endregion
    
    
    #region ----- Unity Methods -----
    protected override void Awake()
    {
	    base.Awake();
		
		// Awake runs before OnEnable, so this component's handlers are not yet subscribed when
		// these resets happen; the multipliers are loaded directly below instead.
		curLvSpeed.Value = 0;
		curLvTreatmentSpeed.Value = 0;
		curLvSpeedStaff.Value = 0;
		curLvTreatmentSpeedStaff.Value = 0;
		curLvEmployStaff.Value = 0;
		
		// All levels are 0 here, so reading by curLvSpeed reads index 0 of each list. Each list
		// needs at least one entry. The income starts as the two level-0 values' product.
		_moveSpeedMultiplier = lvSpeedData[curLvSpeed];
		_treatmentSpeedMultiplier = lvTreatmentSpeedData[curLvSpeed];
		_moveSpeedStaffMultiplier = lvSpeedDataStaff[curLvSpeed];
		_treatmentSpeedStaffMultiplier = lvTreatmentSpeedDataStaff[curLvSpeed];
		_incomeMultiplier = _treatmentSpeedMultiplier * _moveSpeedMultiplier;
    }
    
    private void OnEnable()
    {
	    // Each level list needs an entry for every level its variable can reach, or the handler's
	    // index throws.
	    curLvSpeed.OnValueChanged += OnSpeedLvChanged;
	    curLvTreatmentSpeed.OnValueChanged += OnTreatmentSpeedLvChanged;
	    curLvSpeedStaff.OnValueChanged += OnSpeedLvStaffChanged;
	    curLvTreatmentSpeedStaff.OnValueChanged += OnTreatmentSpeedLvStaffChanged;
    }
    
    private void OnDisable()
    {
	    // Unsubscribing mirrors OnEnable, so a disabled or destroyed manager is not called back
	    // through these variables.
	    curLvSpeed.OnValueChanged -= OnSpeedLvChanged;
		curLvTreatmentSpeed.OnValueChanged -= OnTreatmentSpeedLvChanged;
		curLvSpeedStaff.OnValueChanged -= OnSpeedLvStaffChanged;
		curLvTreatmentSpeedStaff.OnValueChanged -= OnTreatmentSpeedLvStaffChanged;
    }
    
    #endregion


    #region ----- Private Are Methods -----

	    private void OnSpeedLvChanged(int level)
	    {
		    // The handler indexes by the variable's current value, not by the argument.
		    _moveSpeedMultiplier = lvSpeedData[curLvSpeed];
		    // Recomputed here and in the treatment handler, so income follows both player
		    // upgrades.
		    _incomeMultiplier = _treatmentSpeedMultiplier * _moveSpeedMultiplier;
	    }
	
	    private void OnTreatmentSpeedLvChanged(int level)
	    {
		    _treatmentSpeedMultiplier = lvTreatmentSpeedData[curLvTreatmentSpeed];
		    _incomeMultiplier = _treatmentSpeedMultiplier * _moveSpeedMultiplier;
	    }
	
	    private void OnSpeedLvStaffChanged(int level)
	    {
		    // Staff multipliers stand alone and do not feed into income.
		    _moveSpeedStaffMultiplier = lvSpeedDataStaff[curLvSpeedStaff];
	    }
	
	    private void OnTreatmentSpeedLvStaffChanged(int level)
	    {
		    _treatmentSpeedStaffMultiplier = lvTreatmentSpeedDataStaff[curLvTreatmentSpeedStaff];
	    }

    #endregion
}
