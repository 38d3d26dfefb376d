/*
 * Runs a star-level progress bar whose state lives in the shared currentLevel and collectedStar
 * variables. Each attracted particle adds a star, pops the label, and starts a coroutine that
 * tweens the fill. When the count reaches the requirement, UpdateProgress resets the count and
 * raises the level, and the coroutine and UpdateProgress can call each other again. A level change
 * marks a coin reward as claimable, and OnClickClaim pays it once, with or without a rewarded
 * video.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using Obvious.Soap;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Coffee.UIExtensions;
using Lanlezo.LaunchOps.Ads;

public partial class UpdateLevelProgress : Singleton<UpdateLevelProgress>
{
   [Header("View Elements")]

   [SerializeField] private Image imgFill;
   [SerializeField] private Image imgLabel1;
   [SerializeField] private Image imgLabel2;

   [SerializeField] private TextMeshProUGUI txtStarLevel;
   [SerializeField] private RectTransform particleParentRect;
   [SerializeField] private TextMeshProUGUI txtRequire;
   [SerializeField] private RectTransform label;
   [SerializeField] private GameObject rewardBG;
   [SerializeField] private TextMeshProUGUI txtMoneyReward;
   [SerializeField] private TextMeshProUGUI txtStarLevelUp;

   [Header("Bindings")]
   [SerializeField] private ParticleSystem particleStar;
   [SerializeField] private UIParticleAttractor attractor;
   /// <summary>
   /// Indexed by the star count: EnableUnlockZone keeps only the entry at collectedStar active.
   /// </summary>
   [SerializeField] private List<UnlockCameraDirect> unlockZones;
   [SerializeField] private List<LockedZone> lockedZones;

   [Header("Data")]
   [SerializeField] private IntVariable currentLevel;
   /// <summary>
   /// A value of -1 means no star yet; OnParticleAttract turns it into 0 before counting.
   /// </summary>
   [SerializeField] private IntVariable collectedStar;
   [SerializeField] private ScriptableListInt listStarRequired;
   [SerializeField] private ScriptableListInt listStarReward;
   [SerializeField] private Sprite sprFillPR;
   [SerializeField] private Sprite sprFillDK;
   [SerializeField] private Sprite sprPR;
   [SerializeField] private Sprite sprDK;

   [SerializeField] private Sprite sprQuestionMark;
   [SerializeField] private float _levelRewardMultiplier;
   [Header("Label Animation")]
   [SerializeField] private Vector3 punchStrength = new Vector3(15, 15, 0);
   [SerializeField] private float duration = 0.5f;
   private Camera _mainCam;
   [SerializeField] private Canvas _canvas;

   private int _rewardMoney;
   /// <summary>
   /// Set on every level change and cleared once a claim pays out.
   /// </summary>
   private bool _isRewardAvailable;
   private void OnEnable()
   {
      // Runs before the OnValueChanged subscription, so a level raised while loading doesn't set
      // _isRewardAvailable.
      OnSceneLoaded();
      CommonUnityActions.Instance.OnParticleAttract += OnParticleAttract;
      DirectCamUnlockZoneButton.Contribution += DirectCamUnlockZone;
      currentLevel.OnValueChanged += OnLevelIndexChanged;
   }

   private void OnDisable()
   {
      CommonUnityActions.Instance.OnParticleAttract -= OnParticleAttract;
      DirectCamUnlockZoneButton.Contribution -= DirectCamUnlockZone;
      currentLevel.OnValueChanged -= OnLevelIndexChanged;
   }

   private void OnSceneLoaded()
   {
      _mainCam = Camera.main;
      // With no entry at currentLevel + 1, this is the last level, e.g. level 4 of a five-entry
      // list. The next reward and requirement are hidden behind a question mark.
      if (currentLevel.Value + 1 == listStarRequired.Value.Count)
      {
         rewardBG.SetActive(false);
         imgLabel2.sprite = sprQuestionMark;
         txtStarLevelUp.gameObject.SetActive(false);
         txtRequire.gameObject.SetActive(false);
         txtMoneyReward.gameObject.SetActive(false);
      }
      UpdateProgress();
   }
   /// <summary>
   /// A new level's reward waits to be claimed.
   /// </summary>
   private void OnLevelIndexChanged(int index)
   {
      _isRewardAvailable = true;
   }

   private void OnParticleAttract()
   {
      // Resets and redraws first, so the first star lands as 1, not 0.
      if (collectedStar.Value == -1)
      {
         collectedStar.Value = 0;
         UpdateProgress();
      }
      collectedStar.Value += 1;

      particleStar.Play();

      // Uses the count after the increment, so the list needs an entry at every count that can be
      // reached.
      unlockZones[collectedStar.Value].ContributeClick();

      // A copy of the level number flies to the particle parent's centre and doubles in size, then
      // hides.
      var text = Instantiate(txtStarLevel, particleParentRect);
      text.rectTransform.position = txtStarLevel.rectTransform.position;

      // Animate the particle text
      text.rectTransform.DOScale(Vector3.one * 2f, 0.5f);
      text.rectTransform.DOLocalMove(Vector3.zero, 0.5f)
          .OnStart(() => AudioManager.Instance.PlayMoneyFlySFX())
          .OnComplete(() =>
          {
             attractor.enabled = true;
             text.gameObject.SetActive(false);
             // The label doubles in size and eases back to its normal scale with OutBack, giving a
             // pop.
             imgLabel1.transform.localScale *= 2f;
             if (collectedStar.Value == 1)
             {
                imgLabel1.sprite = sprDK;
             }
             imgFill.enabled = true;
             imgLabel1.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
             imgFill.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
             {
                imgFill.transform.DOPunchScale(punchStrength, duration, 1, 1f).SetEase(Ease.InSine)
                  .OnComplete(() =>
                {
                   // Runs only after both tweens finish, so the fill moves once the pop is over.
                   StartCoroutine(IUpdateProgress());
                });
             });
          });
   }

   private void UpdateProgress()
   {
      try
      {
         // Any exception in this block is logged, and the text and fill updates after it are
         // skipped. The reward and label code below still runs.
         int requiredStar = listStarRequired.Value[currentLevel.Value + 1];
         // Reaching the requirement raises the level and restarts the count, e.g. required 5 and
         // collected 5 gives 0 and an empty fill.
         if (requiredStar <= collectedStar.Value)
         {
            collectedStar.Value = 0;
            currentLevel.Value += 1;
         }

         // Shows the requirement for the level in progress after any level-up above.
         if(currentLevel.Value + 1 < listStarRequired.Value.Count)
            txtRequire.text = "/" + listStarRequired.Value[currentLevel.Value + 1];
         imgFill.sprite = sprFillPR;
         // The float cast keeps fractions, e.g. 2 of 5 gives 0.4 rather than 0; after a level-up
         // the count is 0, so the fill is empty.
         imgFill.fillAmount = (float)collectedStar.Value / requiredStar;
      }
      catch (System.Exception e)
      {
         Debug.LogError(e.Message);
      }
      // Read outside the try, at the possibly raised level.
      _rewardMoney = listStarReward.Value[currentLevel.Value];
      txtMoneyReward.text = _rewardMoney.ToString();

      UpdateStarLevel();

      imgLabel2.sprite = sprPR;
      if (currentLevel.Value + 1 < listStarRequired.Value.Count)
      {
         // Shows the number of the next level, one above the number in txtStarLevel.
         txtStarLevelUp.text = (currentLevel.Value + 2).ToString();
         if (collectedStar.Value > 1)
         {
            imgLabel1.sprite = sprDK;
            // Starts collectedStar − 1 coroutines, e.g. 2 for 3 stars. Each tweens the fill to the
            // same ratio.
            for (int i = 1; i < collectedStar.Value; i++)
            {
               StartCoroutine(IUpdateProgress());
            }
         }
      }
      // Activates the unlock zone that matches the current count.
      EnableUnlockZone();
   }

   /// <summary>
   /// Fills the bar to the stars collected; a full bar then raises the level.
   /// </summary>
   private IEnumerator IUpdateProgress()
   {
      // The requirement is read when the coroutine starts. For example, 3 of 3 fills to 1.0, and
      // after the wait UpdateProgress resets the count and raises the level.
      int requiredStar = listStarRequired.Value[currentLevel.Value + 1];
      imgFill.DOFillAmount((float)collectedStar.Value / requiredStar, duration);
      yield return new WaitForSeconds(duration);
      if (requiredStar <= collectedStar.Value)
         UpdateProgress();
   }

   private void UpdateStarLevel()
   {
      txtStarLevel.text = (currentLevel.Value + 1).ToString();
   }

   [ContextMenu("OnLevelUpdateTest")]
   public void OnLevelUpdateTest()
   {
      OnLevelUpdate();
   }

   [ContextMenu("IncreaseStarToNextLevel")]
   public void IncreaseStarToNextLevel()
   {
      // Sets the count to exactly the requirement, the lowest value that UpdateProgress treats as
      // reached.
      collectedStar.Value = listStarRequired.Value[currentLevel.Value + 1];
   }

   public void OnLevelUpdate(int val = 0)
   {
      try
      {
         // Updates the first three children of the particle-parent child at the current level
         // index, each with the same star count.
         for (int i = 0; i < 3; i++)
            OnStarUpdate(particleParentRect.transform.GetChild(currentLevel.Value).GetChild(i), collectedStar.Value);
      }
      catch (System.Exception e)
      {
         Debug.LogError(e.Message);
      }

   }

   private void DirectCamUnlockZone()
   {
   }

   private void EnableUnlockZone()
   {
      // Only one zone is active at a time; a count at or past the list size leaves none active.
      for (int i = 0; i < unlockZones.Count; i++)
      {
         if (i == collectedStar.Value)
            unlockZones[i].gameObject.SetActive(true);
         else
         {
            unlockZones[i].gameObject.SetActive(false);
         }
      }
   }

   private void EnableLockedZone()
   {
      for (int i = 0; i < lockedZones.Count; i++)
      {
         if (i == collectedStar.Value)
         {
            lockedZones[i].gameObject.SetActive(true);
         }
         else
         {
            lockedZones[i].gameObject.SetActive(false);
         }
      }
   }

   private void OnStarUpdate(Transform trans, int starCount)
   {

      // Any positive count uses sprPR. Child 0 shows only for 1 star and child 1 only for 2, so
      // any other count hides both.
      if (starCount > 0)
      {
         trans.GetComponent<Image>().sprite = sprPR;
      }
      else
      {
         trans.GetComponent<Image>().sprite = sprDK;
      }
      trans.GetChild(0).gameObject.SetActive(starCount == 1);
      trans.GetChild(1).gameObject.SetActive(starCount == 2);
   }

   public void OnClickRvReward()
   {
      if (_isRewardAvailable)
      {
         // A watched video claims at _levelRewardMultiplier; the other path claims nothing once the
         // reward is taken.
         AdsHelper.RewardedVideo.Show(ERewardedPlacement.StarLevelRewardBonus, watched =>
         {
            if (!watched)
               return;
            // Runs only when the video reports it was watched.
            OnClickClaim(_levelRewardMultiplier);
            UIManager.Instance.ShowIndicators(true);
         });
      }
      else
      {
         OnClickClaim(_levelRewardMultiplier);
      }
   }

   public void OnClickClaim(float rewardMultiplier = 1f)
   {
      // Each level's reward is paid once. The int cast truncates, e.g. 101 × 1.5 = 151.5 gives 151
      // coins.
      if (!_isRewardAvailable)
         return;
      int earnCoin = (int)(_rewardMoney * rewardMultiplier);
      PlayerManager.Instance.IncreaseMoney(earnCoin);
      this.LogEvent("Level_Earn_Money");
      // Later claims return early until the next level change sets the flag again.
      _isRewardAvailable = false;
   }

}
