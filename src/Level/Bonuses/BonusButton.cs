/*
 * Runs one level bonus button through cooldown, ready and active phases, shown as the fill of an
 * image. Awake starts the button on cooldown, or hides it when the level config restricts its
 * bonus. Update advances one elapsed-time counter while the level runs, Activate switches to the
 * active phase, and Update ends that phase after the bonus duration. Each phase change dispatches
 * a BonusButtonEvent and plays a sound. Other code can shorten a cooldown through the static
 * Decrease delegate, ResetCD or ReduceCooldown.
 */
using DG.Tweening;
using Level.Dialogs;
using Profile;
using Belmera.Common.Audio;
using Belmera.Common.Localization;
using Belmera.Common.Profiles;
using Belmera.Game.Bonuses;
using Belmera.Game.Level;
using Belmera.Utils.Singleton;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Level.Bonuses
{
    public class BonusButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public Bonus Bonus { get => _bonus; set { _bonus = value; } }

        /// <summary>
        /// Persistent profile resource whose count of exactly 1 turns on the passive cooldown
        /// reduction.
        /// </summary>
        private static string CD_BONUS = "CD_Bonus";
        private static string LUCKY_CD_RESET = "LuckyCD";
        /// <summary>
        /// Cooldown multiplier when the passive reduction is on, so 30 seconds become 27.
        /// </summary>
        private static float PASSIVE_CD_REDUCTION = 0.9f;

        [SerializeField]
        private Image _backgroundImage;

        [SerializeField]
        private Image _image;

        [SerializeField]
        private Button _button;

        /// <summary>
        /// Base cooldown in seconds, matched against the Time.deltaTime sum in Update.
        /// </summary>
        [SerializeField]
        private float _cooldown;

        [SerializeField]
        private Bonus _bonus;

        [SerializeField]
        private AudioData _activateSound;
        [SerializeField]
        private AudioData _readySound;
        [SerializeField]
        private AudioData _deactivateSound;

        [SerializeField]
        private Sprite _normalSprite;
        [SerializeField]
        private Sprite _activeSprite;
        [SerializeField]
        private Sprite _disabledSprite;

        [SerializeField]
        private GameObject _particles;
        [SerializeField]
        private GameObject _loopParticlesPrefab;

        [SerializeField, LocalizationKey]
        private string _titleKey;

        [SerializeField, LocalizationKey]
        private string _descriptionKey;

        private string _tooltip;

        private bool _bonusActive;

        /// <summary>
        /// Elapsed seconds of the current active or cooldown phase, reset to 0 at each phase
        /// change.
        /// </summary>
        private float _currentCooldown;

        private GameObject _loopParticles;

        private void Awake()
        {
            useCount = 0;
            SceneSingleton<Belmera.Common.Events.EventManager>.Instance.AddEventListener<BonusEvent>(OnBonusEvent);

            // A bonus restricted by the level hides the button, so no tooltip, cooldown state or
            // Decrease handler is set for it.
            if (((MegaraLevelConfig)SceneSingleton<Belmera.Game.Level.Level>.Instance.LevelConfig).RestrictedBonuses.Contains(Bonus))
            {
                gameObject.SetActive(false);
            }
            else
            {
                _tooltip = "<b>" + SceneSingleton<LocalizationManager>.Instance.GetString(_titleKey) + "</b>\n"
                    + SceneSingleton<LocalizationManager>.Instance.GetString(_descriptionKey);
                SetStateForCooldown();
                Decrease += DecreaseCooldown;
            }


			// Read once here, so a later change to the profile resource does not reach this
			// button.
			MegaraPlayerProfile profile = SceneSingleton<ProfileManager>.Instance.GetActiveProfile<MegaraPlayerProfile>();
			isPassiveCDReductionBonus = ((int)profile.GetPersistentResourceCount(CD_BONUS)) == 1;
		}

        private void OnDisable()
        {
            // The null-conditional skips the removal when no EventManager instance is left.
            SceneSingleton<Belmera.Common.Events.EventManager>.Instance?.RemoveEventListener<BonusEvent>(OnBonusEvent);
            Decrease -= DecreaseCooldown;
        }
        
        public void Activate()
        {
            // A press during the active or cooldown phase does nothing.
            if (!_button.interactable) return;

            // Bonuses whose name contains antigone in any case are counted, and the second such
            // activation hides the button at the end of this method.
            if (Bonus.name.ToLower().Contains("antigone")) useCount++;

            SceneSingleton<Belmera.Common.Events.EventManager>.Instance.DispatchEvent(new BonusButtonEvent(BonusButtonEventType.BonusActivated, Bonus));

            _bonusActive = true;

            Bonus.Activate();

            // Zero fill plus a non-interactable button makes Update count the active duration from
            // a counter the ready transition left at 0.
            SetStateForActive();

            SpawnParticles();

            try
            {
                SceneSingleton<AudioManager>.Instance.PlaySound(null, _activateSound);
            }
            catch
            {
                Debug.LogError("Sound is null" + gameObject.name, gameObject);
            }
            if (useCount >= 2) { gameObject.SetActive(false); }
        }

        private void SpawnParticles()
        {
            // The button's transform position is taken as screen coordinates and turned into a
            // world point at depth 10.
            Vector3 pos = Camera.main.ScreenToWorldPoint(transform.position);
            pos.z = 10;
            Instantiate(_particles, pos, Quaternion.identity, transform);

            // The one-shot effect is created on every activation, the looping one once and then
            // re-enabled; Update hides it when the phase ends.
            if(_loopParticles == null)
            {
                _loopParticles = Instantiate(_loopParticlesPrefab, pos, Quaternion.identity, transform);
            }
            else
            {
                _loopParticles.SetActive(true);
            }
        }

        private void SetStateForCooldown()
        {
            _backgroundImage.sprite = _disabledSprite;

            _image.fillAmount = 0;

            _button.interactable = false;
        }

        private void SetStateForActive()
        {
            _backgroundImage.sprite = _activeSprite;

            _image.fillAmount = 0;

            _button.interactable = false;
        }

        private void SetStateForEnable()
        {
            _backgroundImage.sprite = _normalSprite;
        }

        private void Update()
        {
            // Nothing counts while the level is missing, paused or not started, or while the
            // button waits ready for a press.
            if (SceneSingleton<Belmera.Game.Level.Level>.Instance == null ||
                _button.interactable ||
                SceneSingleton<Belmera.Game.Level.Level>.Instance.Paused ||
                !SceneSingleton<Belmera.Game.Level.Level>.Instance.Started)
            {
                return;
            }
            
            
            
            _currentCooldown += Time.deltaTime;

            if (_bonusActive)
            {
                // Image.fillAmount is clamped to 0..1, so the >= 1 checks fire once time reaches
                // the limit; Duration 5 gives 0.5 after 2.5 seconds.
                _image.fillAmount = _currentCooldown / Bonus.Duration;

                if (_image.fillAmount >= 1)
                {
                    _bonusActive = false;

                    _currentCooldown = 0;

                    SetStateForCooldown();

                    try
                    {
                        SceneSingleton<AudioManager>.Instance.PlaySound(null, _deactivateSound);
                    }
                    catch
                    {
                        Debug.LogError("Sound is null" + gameObject.name, gameObject);
                    }
                    SceneSingleton<Belmera.Common.Events.EventManager>.Instance.DispatchEvent(new BonusButtonEvent(BonusButtonEventType.BonusDeactivated, Bonus));

                    _loopParticles.SetActive(false);
                }
            }
            else
            {
                // With the passive reduction a 20-second cooldown fills in 18 seconds.
                if (isPassiveCDReductionBonus)
                {
                    _image.fillAmount = _currentCooldown / (_cooldown * PASSIVE_CD_REDUCTION);
                }
                else
                {
                    _image.fillAmount = _currentCooldown / _cooldown;
                }
            

                if (_image.fillAmount >= 1)
                {
                    // Once interactable, Update stops counting until the next Activate.
                    _button.interactable = true;

                    SetStateForEnable();
                    _currentCooldown = 0;
                    SceneSingleton<Belmera.Common.Events.EventManager>.Instance.DispatchEvent(new BonusButtonEvent(BonusButtonEventType.BonusReady, Bonus));

                    try
                    {
                        SceneSingleton<AudioManager>.Instance.PlaySound(null, _readySound);
                    }
                    catch
                    {
                        Debug.LogError("Sound is null" + gameObject.name, gameObject);
                    }
                }
            }
        }

        public void ResetCD()
        {
            // Only a running cooldown with some progress is affected; a counter equal to the full
            // cooldown makes the next Update fill reach 1 and mark the button ready.
            if (!_bonusActive && _currentCooldown != 0)
            {
                _currentCooldown = _cooldown;
            }
        }

        private int useCount = 0;

        /// <summary>
        /// Every button subscribed in Awake receives each call, and only the one whose Bonus
        /// matches acts on it.
        /// </summary>
        public static Action<float, Bonus> Decrease;

        public void DecreaseCooldown(float time, Bonus bonus)
        {
            if(!_bonusActive && !_button.interactable && bonus == Bonus) 
            {
                // Only a cooldown moves: positive time brings readiness closer and negative time
                // pushes it back. The counter is clamped at 0.
                _currentCooldown = Mathf.Max(0, _currentCooldown + time);
            }
        }

        private void OnBonusEvent(BonusEvent bonusEvent)
        {
        }
        
        
        public void OnPointerEnter(PointerEventData eventData)
        {
           
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            
        }

        private bool isPassiveCDReductionBonus = false;
        [SerializeField]
        private float reduceCDFactor = 0.2f;
		/// <summary>
		/// Each call removes reduceCDFactor of the current cooldown, compounding: with 0.2, 30
		/// seconds becomes 24, then 19.2.
		/// </summary>
		public void ReduceCooldown() { _cooldown -= _cooldown * reduceCDFactor; }
	}
}
