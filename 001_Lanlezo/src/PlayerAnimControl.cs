using System.Collections;
using UnityEngine;

/// <summary>
/// Drives the treatment tools, animator triggers, drug effect and coin payout for the illness on
/// the bed being treated.
/// </summary>
public class PlayerAnimControl : MonoBehaviour
{
    // Access the PlayerControl script
    private PlayerControl _playerControl;

    // Animator component for controlling player animations
    private Animator _anim;

    // Transform of the pill used in treatment
    [SerializeField] private Transform _pill;

    // Array of game objects representing various treatment tools (scalpel, chainsaw, etc.)
    [SerializeField] private GameObject[] _treatmentObjects;

    // String representing the current treatment being used
    private string _treatment;

    // Particle system for water effects during treatment
    [SerializeField] private ParticleSystem _waterParticles;

    // Called when the script is awake, initializes References
    private void Awake()
    {
        // Get references to necessary components
        _playerControl = GetComponentInParent<PlayerControl>();
        _anim = GetComponent<Animator>();
    }

    // Method to play the appropriate animation based on the treatment type
    public void PlayTreatmentAnimation()
    {
        // Set the correct treatment object and animation based on the current treatment type
        switch (_playerControl.IllnessToTreat.Type)
        {
            // Needs IllnessToTreat set. The _treatmentObjects slot follows the case order: Brain
            // 0, Lung 1, Rash 2, Broken 3, Skele 4, Brite 5, Sick 6, Tooth 7, Save 8. Cure has no
            // case, so nothing plays for it.
            case IllnessType.Brain:
                // Activate scalpel treatment
                _treatmentObjects[0].SetActive(true);
                //Trigger treatment
                _anim.SetTrigger("scalpel");
                // Set corresponding treatment name
                _treatment = "scalpel";
                //for jumping and the frames
                StartCoroutine(JumpToPatient(_playerControl.BedTransform));
                break;
            case IllnessType.Lung:
                // Activate chainsaw treatment
                _treatmentObjects[1].SetActive(true);
                //Trigger treatment
                _anim.SetTrigger("chainsaw");
                // Set corresponding treatment name
                _treatment = "chainsaw";
                //for jumping and the frames
                StartCoroutine(JumpToPatient(_playerControl.BedTransform));
                break;
            // Rash, Sick and Tooth play in place with no jump to the bed.
            case IllnessType.Rash:
                // Activate water treatment and play particles
                _treatmentObjects[2].SetActive(true);
                // The water particles start with the tool; HideJacket or CancelTreatment stops
                // them.
                _waterParticles.Play();
                //Trigger treatment
                _anim.SetTrigger("water");
                // Set corresponding treatment name
                _treatment = "water";
                //It's already near them
                break;
            case IllnessType.Broken:
                // Activate hammer treatment
                _treatmentObjects[3].SetActive(true);
                // Broken and Brite also start _waterParticles, and only HideJacket or
                // CancelTreatment stops them.
                _waterParticles.Play();
                //Trigger treatment
                _anim.SetTrigger("hammer");
                // Set corresponding treatment name
                _treatment = "hammer";
                //for jumping and the frames
                StartCoroutine(JumpToPatient(_playerControl.BedTransform));
                break;
            case IllnessType.Skele:
                // Activate cream treatment
                _treatmentObjects[4].SetActive(true);
                //Trigger treatment
                _anim.SetTrigger("cream");
                // Set corresponding treatment name
                _treatment = "cream";
                //for jumping and the frames
                StartCoroutine(JumpToPatient(_playerControl.BedTransform));
                break;                
            case IllnessType.Brite:
                // Activate candle treatment and play particles
                _treatmentObjects[5].SetActive(true);
                _waterParticles.Play();
                //Trigger treatment
                _anim.SetTrigger("candle");
                // Set corresponding treatment name
                _treatment = "candle";
                //for jumping and the frames
                StartCoroutine(JumpToPatient(_playerControl.BedTransform));
                break;
                
            case IllnessType.Sick:
                // Activate impregnate treatment
                _treatmentObjects[6].SetActive(true);
                //Trigger treatment
                _anim.SetTrigger("impregnate");
                // Set corresponding treatment name
                _treatment = "impreg";
                //It's already near them
                break;
                
            case IllnessType.Tooth:
                // Activate shrug treatment
                _treatmentObjects[7].SetActive(true);
                //Trigger treatment
                _anim.SetTrigger("shrug");
                // Set corresponding treatment name
                _treatment = "shrug";
                //It's already near them
                break;
            case IllnessType.Save:
                // Activate axe treatment
                _treatmentObjects[8].SetActive(true);
                //Trigger treatment
                _anim.SetTrigger("axe");
                // Set corresponding treatment name
                _treatment = "axe";
                //for jumping and the frames
                StartCoroutine(JumpToPatient(_playerControl.BedTransform));
                break;
        }
    }

    // Called when the treatment animation should finish
    public void FinishTreatmentAnimation()
    {
        // Set the appropriate treatment object and animation based on the current illness to treat
        switch (_playerControl.IllnessToTreat.Type)
        {
            // Needs IllnessToTreat set. It pays once per treatment: a stocked drug's Reward
            // replaces the base TreatmentReward rather than adding to it. Drug slots follow drug
            // order, not illness order: Cure reads slot 6, Save 7, Sick 8, Tooth 9.
            case IllnessType.Brain:             
                //Neurogel
                if (MainManager.Instance.InventoryDrug._currentDrugs[0])
                {
                    // The drug spawns 1 up and 2 back from the pill's local position. For example,
                    // a pill at (0, 1, 0) gives (0, 2, -2), parented to transform.parent.
                    StartCoroutine(CreateDrug.Create(MainManager.Instance.DrugTypes[0], transform.parent, 
                    new Vector3(_pill.localPosition.x, _pill.localPosition.y + 1f, _pill.localPosition.z - 2f), _playerControl.BedTransform));

                    MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.DrugTypes[0].Reward);
                }
                else MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.CurrencySystem.TreatmentReward);
                break;
            case IllnessType.Lung:
                //Tube
                if (MainManager.Instance.InventoryDrug._currentDrugs[1])
                {
                    StartCoroutine(CreateDrug.Create(MainManager.Instance.DrugTypes[1], transform.parent, 
                    new Vector3(_pill.localPosition.x, _pill.localPosition.y + 1f, _pill.localPosition.z - 2f), _playerControl.BedTransform));

                    MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.DrugTypes[1].Reward);
                }
                else MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.CurrencySystem.TreatmentReward);
                break;
            case IllnessType.Rash:
                //Ointment
                if (MainManager.Instance.InventoryDrug._currentDrugs[2])
                {
                    // Rash pays the drug reward without spawning a drug. Cure, Sick and Tooth do
                    // the same.
                    MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.DrugTypes[2].Reward);
                }
                else MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.CurrencySystem.TreatmentReward);
                break;
            case IllnessType.Broken:
                //Splint
                if (MainManager.Instance.InventoryDrug._currentDrugs[3])
                {
                    StartCoroutine(CreateDrug.Create(MainManager.Instance.DrugTypes[3], transform.parent, 
                    new Vector3(_pill.localPosition.x, _pill.localPosition.y + 1f, _pill.localPosition.z - 2f), _playerControl.BedTransform));
                    MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.DrugTypes[3].Reward);
                }
                else MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.CurrencySystem.TreatmentReward);
                break;
            case IllnessType.Skele:
                //Joint
                if (MainManager.Instance.InventoryDrug._currentDrugs[4])
                {
                    StartCoroutine(CreateDrug.Create(MainManager.Instance.DrugTypes[4], transform.parent, 
                    new Vector3(_pill.localPosition.x, _pill.localPosition.y + 1f, _pill.localPosition.z - 2f), _playerControl.BedTransform));
                    MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.DrugTypes[4].Reward);
                }
                else MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.CurrencySystem.TreatmentReward);
                break;
            case IllnessType.Brite:
                //Reagent
                if (MainManager.Instance.InventoryDrug._currentDrugs[5])
                {
                    StartCoroutine(CreateDrug.Create(MainManager.Instance.DrugTypes[5], transform.parent, 
                    new Vector3(_pill.localPosition.x, _pill.localPosition.y + 1f, _pill.localPosition.z - 2f), _playerControl.BedTransform));
                    MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.DrugTypes[5].Reward);
                }
                else MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.CurrencySystem.TreatmentReward);
                break;
            // Cure pays here even though PlayTreatmentAnimation shows no tool or trigger for it.
            case IllnessType.Cure:
                //Laser
                if (MainManager.Instance.InventoryDrug._currentDrugs[6])
                {
                    MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.DrugTypes[6].Reward);
                }
                else MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.CurrencySystem.TreatmentReward);
                break;
            
            
            case IllnessType.Save:
                //Blood
                if (MainManager.Instance.InventoryDrug._currentDrugs[7])
                {
                    StartCoroutine(CreateDrug.Create(MainManager.Instance.DrugTypes[7], transform.parent, 
                    new Vector3(_pill.localPosition.x, _pill.localPosition.y + 1f, _pill.localPosition.z - 2f), _playerControl.BedTransform));
                    MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.DrugTypes[7].Reward);
                }
                else MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.CurrencySystem.TreatmentReward);
                break;
            
            case IllnessType.Sick:
                //Sell Cigs
                if (MainManager.Instance.InventoryDrug._currentDrugs[8])
                {
                    MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.DrugTypes[8].Reward);
                }
                else MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.CurrencySystem.TreatmentReward);
                break;
                
            case IllnessType.Tooth:
                //Libido Booster
                if (MainManager.Instance.InventoryDrug._currentDrugs[9])
                {
                    MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.DrugTypes[9].Reward);
                }
                else MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.CurrencySystem.TreatmentReward);
                break;
                
        }
        // Runs after the coins are added, for every illness type. FinishTreatment then clears
        // IsTreatmentAnimPlaying.
        // MainManager.Instance.PatientManager.DataCheck();
        // Finish the treatment session
        _playerControl.FinishTreatment();
    }

    // Jump
    private IEnumerator JumpToPatient(Transform obj)
    {
        // Moves the doctor onto the bed's position over 0.4 seconds, at about 24 steps at 60 fps.
        // obj.position is read again each frame, so a moving bed is followed.
        float time = 0f;

        float secondsToMove = 0.4f;

        // Set start position
        Vector3 startPosition = transform.position;

        // Loop for the duration of the movement
        while (time < secondsToMove)
        {
            // Update the elapsed time
            time += Time.deltaTime;

            // Calculate the interpolation factor
            float t = time / secondsToMove;

            // Interpolate between the start position and target position
            transform.position = Vector3.Lerp(startPosition, obj.position, t);



            // Wait for the next frame
            yield return null;
        }
        // The last loop step already has t of at least 1, which Lerp clamps to the target; this
        // pins the final position.
        transform.position = obj.position;
    }
    /// <summary>
    /// Hides every tool and stops the water particles. It pays no coins and skips DataCheck, unlike
    /// FinishTreatmentAnimation.
    /// </summary>
    public void CancelTreatment()
    {
        // Reset all treatment objects to inactive
        foreach (GameObject go in _treatmentObjects)
        {
            go.SetActive(false);
        }

        // Stop any running water particles
        _waterParticles.Stop();

        // Reset the treatment animation state
        _playerControl.FinishTreatment();
    }

    // Method to perform a basic write treatment action
    public void BasicWrite()
    {

        // Skips a missing or deactivated bed. IsTreated is set before the patient on it goes on, so
        // FinishGetOnBed already sees the patient as treated.
        if (_playerControl.BedTransform != null && _playerControl.BedTransform.gameObject.activeSelf)
        {
            _playerControl.BedTransform.GetComponent<Bed>().CurrentPatient.PatientIllness.IsTreated = true;
            _playerControl.BedTransform.GetComponent<Bed>().CurrentPatient.FinishGetOnBed();
        }
    }

    // Method to play the pill jump sound effect
    public void PillJump() { AudioManager.Instance.PlayTreatmentSFX(SFX.TREATMENT_THROW); }
    //Method to hide the needle
    public void HideNeedle()
    {
        // Slot 0 is the Brain tool.
        _treatmentObjects[0].SetActive(false);
    }
    //Method to hide the jacket
    public void HideJacket()
    {
        // Slot 2 is the Rash tool. This also stops the water particles that Rash, Broken and Brite
        // start.
        _treatmentObjects[2].SetActive(false);
        _waterParticles.Stop();
    }
    // Method to play the elec sound effect
    public void ElectricDischarge() { AudioManager.Instance.PlayTreatmentSFX(SFX.ELECTRIC_CHARGE); }
    // Method to play the pregnant sound effect
    public void PregnantCheer() { AudioManager.Instance.PlayTreatmentSFX(SFX.TREATMENT_CHEER); }
    // Method to play the chainsaw sound effect
    public void ChainsawSound() { AudioManager.Instance.PlayTreatmentSFX(SFX.TREATMENT_CHAINSAW); }
    // Method to play the suck sound effect
    public void PlaySuckSFX() { AudioManager.Instance.PlayTreatmentSFX(SFX.CLEAN_SUCK); }
    // Method to play the pour sound effect
    public void PourWater() { AudioManager.Instance.PlayTreatmentSFX(SFX.TREATMENT_SPLASH); }
    // Method to play the scalpel sound effect
    public void ScalpelSFX() { AudioManager.Instance.PlayTreatmentSFX(SFX.TREATMENT_SURGERY); }
    // Method to play the throw sound effect
    public void ThrowSFX() { AudioManager.Instance.PlayTreatmentSFX(SFX.TREATMENT_THROW); }
    // Method to play the talking sound effect
    public void TalkingSFX() { AudioManager.Instance.PlayTreatmentSFX(SFX.TREATMENT_TALKING); }
    // Method to play the hammer bonk sound effect
    public void HammerBonk() { AudioManager.Instance.PlayTreatmentSFX(SFX.TREATMENT_HAMMER); }
    // Method to play the cream sound effect
    public void CreamSplat() { AudioManager.Instance.PlayTreatmentSFX(SFX.TREATMENT_CREAM); }
    // Method to play the lighter open sound effect
    public void LighterOpen() { AudioManager.Instance.PlayTreatmentSFX(SFX.TREATMENT_LIGHTER_OPEN); }
    // Method to play the lighter burn sound effect
    public void LighterBurn() { AudioManager.Instance.PlayTreatmentSFX(SFX.TREATMENT_LIGHTER_BURN); }
    // Method to play the pluck sound effect
    public void PluckSFX() { AudioManager.Instance.PlayTreatmentSFX(SFX.TREATMENT_MUSHROOM); }
    // Method to play the axe chop sound effect
    public void AxeChop() { AudioManager.Instance.PlayTreatmentSFX(SFX.TREATMENT_TREE); }
}
