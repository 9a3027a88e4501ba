/*
 * Turns a single press into aiming and shooting for the player's weapon. Each frame Update
 * refreshes the shared finger id. Unless Stop has blocked input, it then runs a press state
 * machine. A valid press while the weapon animator is ready for aim starts a touch. Each held
 * frame adds time-based Perlin shake and passes finger movement to the selected input behaviour,
 * which steers PlayerWeapon. Release or a timeout ends the touch and fires if the animator is in
 * an aim state. Start resolves the sibling components and the behaviour that Update relies on, and
 * Reset reselects and re-initialises that behaviour.
 */
namespace Gameplay.Player
{
    using System;

    using Common.Utils;

    using Game;

    using UnityEngine;

    public class PlayerInput : MonoBehaviour
    {
        /// <summary>
        /// Chooses which serialized behaviour ConstructInputBehaviour returns; the switch's default
        /// sends any unlisted value to freeAnalog.
        /// </summary>
        public enum Mode
        {
            FREE_ANALOG,
            SLINGSHOT_INVERSE
        }

        public Mode mode;

        public Animator aimButton;

        /// <summary>
        /// Refers to whichever of freeAnalog or slingshotInverse the mode selected, so settings
        /// edited on those fields in the inspector are the ones in use.
        /// </summary>
        private PlayerInputBehaviour inputBehaviour;

        public FreeAnalogPlayerInputBehaviour freeAnalog;

        public SlinghshotPlayerInputBehaviour slingshotInverse;

        /// <summary>
        /// Static, so every PlayerInput shares it. UpdateLastFingerId sets it to the id of a touch
        /// that began, and lowers it by one, not below zero, for each touch that ended.
        /// </summary>
        public static int lastFingerId;

        /// <summary>
        /// Seconds a press may be held before it ends on its own. Start takes it from the time of
        /// the last key of the config's shake curve, so a held press ends once it outlives that
        /// curve.
        /// </summary>
        private float autoShootAfter;

        /// <summary>
        /// Holds a value only while a press is in progress. PerformTouchStart sets it, and
        /// PerformTouchEnd and Reset clear it.
        /// </summary>
        private Vector2? touchStart;

        /// <summary>
        /// Feeds both the auto-end timeout in UpdateTouch and the elapsed time in
        /// GetCurrentShakeFactor.
        /// </summary>
        private float touchStartTime;

        private PlayerArchery player;

        private PlayerWeapon weapon;

        private PlayerWeaponAnimator weaponAnimator;

        /// <summary>
        /// Set by Stop and cleared only by Reset; while set, Update skips UpdateTouch entirely.
        /// </summary>
        private bool inputBlock;

        /// <summary>
        /// True from an accepted press until the frame that ends it.
        /// </summary>
        private bool touching;

        public bool IsTouching() {
            return this.touching;
        }

        private void Start()
        {
            this.player = this.GetComponent<PlayerArchery>();
            this.weapon = this.GetComponent<PlayerWeapon>();
            this.weaponAnimator = this.GetComponent<PlayerWeaponAnimator>();
            this.inputBehaviour = this.ConstructInputBehaviour();
            this.inputBehaviour.Init();
            this.touching = false;
            this.inputBlock = false;

            // The curve needs at least one key, because index Length - 1 is read directly.
            // Example: keys at 0 and 3 seconds give autoShootAfter = 3.
            var lastKey = BetterSingleton<GlobalConfig>.get.weaponShakeFactorByTime.keys[
                BetterSingleton<GlobalConfig>.get.weaponShakeFactorByTime.keys.Length - 1];
            this.autoShootAfter = (lastKey.time);
        }

        /// <summary>
        /// Returns the serialized instance itself, not a new one, so any state it kept from earlier
        /// presses stays; Init is what resets its visuals.
        /// </summary>
        private PlayerInputBehaviour ConstructInputBehaviour()
        {
            switch (this.mode) {
            case Mode.FREE_ANALOG:
            default:
                return this.freeAnalog;
            case Mode.SLINGSHOT_INVERSE:
                return this.slingshotInverse;
            }
        }

        /// <summary>
        /// Also undoes Stop by clearing inputBlock. Hiding the old behaviour before reselecting
        /// means a mode change between rounds leaves no stale widgets of the previous behaviour
        /// visible.
        /// </summary>
        public void Reset()
        {
            this.inputBlock = false;
            this.touching = false;
            this.touchStart = null;

            if (this.inputBehaviour != null) {
                this.inputBehaviour.HideAll();
            }

            this.inputBehaviour = this.ConstructInputBehaviour();
            this.inputBehaviour.Init();
        }

        private void Update()
        {
            // Runs even while input is blocked, so the shared finger id keeps tracking touches.
            this.UpdateLastFingerId();

            if (!this.inputBlock) {
                this.UpdateTouch();
            }
        }

        private void UpdateLastFingerId()
        {
            // Touches are handled in array order. Example: a finger with id 2 begins, so the id is
            // 2; one touch ends, so it is 1; two more ends leave it clamped at 0.
            foreach (Touch touch in Input.touches) {
                if (touch.phase == TouchPhase.Began) {
                    lastFingerId = touch.fingerId;
                }

                if (touch.phase == TouchPhase.Ended) {
                    lastFingerId -= 1;

                    if (lastFingerId < 0) {
                        lastFingerId = 0;
                    }
                }
            }
        }

        private void UpdateTouch()
        {
            // With no ammo the method returns before touching the aim button or press state, so a
            // press in progress stays open until ammo returns.
            if (!this.player.HasAmmo()) {
                return;
            }

            // Hides the aim button while aiming, while the weapon is hidden, or once the player is
            // dead. It shows the button only when the animator is ready and the left button is not
            // held; in any other case it is left as it was.
            if (this.weaponAnimator.IsAiming()) {
                this.aimButton.SetBool("Hide", true);
            }
            else if (!this.weaponAnimator.IsVisible() || this.player.isDead) {
                this.aimButton.SetBool("Hide", true);
            }
            else if (this.weaponAnimator.ReadyForAim() && !Input.GetMouseButton(0)) {
                this.aimButton.SetBool("Hide", false);
            }

            if (!this.touching) {
                // A press starts only when the animator reports ready for aim and the position
                // lies in the behaviour's start area; touching is set after the behaviour has
                // taken the start position.
                if (this.weaponAnimator.ReadyForAim() && this.IsCorrectTouchDown()) {
                    this.PerformTouchStart();
                    this.touching = true;
                }
            }
            else {
                // Example: a press starting at time 10 with autoShootAfter 3 ends at the first
                // frame after time 13, even while still held.
                bool shootEnded = this.IsCorrectTouchUp() || Time.time > this.touchStartTime + this.autoShootAfter;

                // Holding the 1 key overrides both release and timeout for that frame, keeping the
                // press alive.
                if (Input.GetKey(KeyCode.Alpha1)) {
                    shootEnded = false;
                    this.PerformDevShoot();
                }

                if (!shootEnded) {
                    // Aim is requested on each held frame, but only while the animator still
                    // reports ready for aim.
                    if (this.weaponAnimator.ReadyForAim()) {
                        this.weaponAnimator.Aim();
                    }

                    this.PerformTouchContinue();
                }
                else {
                    // Unaim only sets an animator parameter, so the state check below still sees
                    // this frame's aim state and can fire the shot.
                    this.PerformTouchEnd();
                    this.weaponAnimator.Unaim();

                    if (this.weaponAnimator.CanApplyZoomIn()) {
                        this.PerformShoot();
                    }

                    this.touching = false;
                }
            }
        }

        /// <summary>
        /// Ends input until Reset: widgets are hidden and any press in progress is dropped without
        /// firing.
        /// </summary>
        public void Stop()
        {
            this.aimButton.SetBool("Hide", true);
            this.inputBehaviour.HideAll();

            this.touching = false;
            this.inputBlock = true;
        }

        /// <summary>
        /// Only the first touch's position is tested, so only the first finger can start a press.
        /// </summary>
        private bool IsCorrectTouchDown()
        {
            if (Input.GetMouseButton(0)) {
                var touch = Input.GetTouch(0);
                if (this.inputBehaviour.TouchStartCorrect(touch.position)) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only on the frame the left button is released.
        /// </summary>
        private bool IsCorrectTouchUp()
        {
            return Input.GetMouseButtonUp(0);
        }

        /// <summary>
        /// The same position is stored here and handed to the behaviour, and the time starts both
        /// the timeout and the shake clock.
        /// </summary>
        private void PerformTouchStart()
        {
            this.touchStart = Input.GetTouch(0).position;
            this.touchStartTime = Time.time;
            this.inputBehaviour.PerformTouchStart(this.touchStart.Value);
        }

        private void PerformTouchContinue()
        {
            this.inputBehaviour.PerformTouchContinue(this.weapon, this.GetCurrentShakeFactor());
        }

        /// <summary>
        /// Example: 2 s into a press, with the curve giving 0.5 at 2, noise is 1. Perlin is sampled
        /// along each axis, roughly in 0..1, and mapped to -1..1. With weaponMaxShakeSize 0.1, each
        /// component ends up within about ±0.05.
        /// </summary>
        private Vector2 GetCurrentShakeFactor()
        {
            float turnsTime = Time.time - this.touchStartTime;
            float shakeSpeed = BetterSingleton<GlobalConfig>.get.weaponShakeFactorByTime.Evaluate(turnsTime);

            float maxShakeSize = BetterSingleton<GlobalConfig>.get.weaponMaxShakeSize;

            // Get perlin noise and use it as shake factor
            float noise = turnsTime * shakeSpeed;
            Vector2 shake = new Vector2(Mathf.PerlinNoise(noise, 0), Mathf.PerlinNoise(0, noise));
            shake = (shake * 2) - Vector2.one; // bound Perlin noise to [-1, 1]
            shake *= shakeSpeed * maxShakeSize;

            return shake;
        }

        /// <summary>
        /// After the behaviour tidies up, the weapon is told to drift back to rest after its own
        /// delay.
        /// </summary>
        private void PerformTouchEnd()
        {
            this.touchStart = null;
            this.inputBehaviour.PerformTouchEnd();
            this.weapon.WaitAndRotateToStart();
        }

        private void PerformShoot()
        {
            this.player.Shoot();
        }

        private void PerformDevShoot()
        {
        }

        /// <summary>
        /// Call order from PlayerInput: Init each time it is selected, TouchStartCorrect every
        /// frame until a press is accepted, PerformTouchStart once, PerformTouchContinue each held
        /// frame, then PerformTouchEnd. HideAll comes from Reset and Stop.
        /// </summary>
        [Serializable]
        public abstract class PlayerInputBehaviour
        {
            public abstract void Init();

            public abstract bool TouchStartCorrect(Vector2 touchPos);

            public abstract void PerformTouchStart(Vector2 touchPos);

            public abstract void PerformTouchContinue(PlayerWeapon weapon, Vector2 currentShake);

            public abstract void PerformTouchEnd();

            public abstract void HideAll();
        }

        [Serializable]
        public class FreeAnalogPlayerInputBehaviour : PlayerInputBehaviour
        {


            /// <summary>
            /// Bounds are fractions of screen width and height. Example: with defaults on a 1000 px
            /// wide screen, x must lie strictly between 100 and 900 px.
            /// </summary>
            [Header("Touch start bounds (percent)")]
            public Vector2 touchStartMin = new Vector2(0.1f, 0.1f);

            public Vector2 touchStartMax = new Vector2(0.9f, 0.9f);

            /// <summary>
            /// Shown at the finger for the length of a press and hidden otherwise.
            /// </summary>
            public AnalogController analog;

            protected Vector2 touchStart;



            public override void Init()
            {
                this.analog.gameObject.SetActive(false);
            }

            /// <summary>
            /// Comparisons are strict, so a press exactly on a bound is rejected.
            /// </summary>
            public override bool TouchStartCorrect(Vector2 touchPosition)
            {
                var factorPos = this.GetFactorTouchPos(touchPosition);
                return factorPos.x > this.touchStartMin.x && factorPos.x < this.touchStartMax.x && factorPos.y > this.touchStartMin.y
                       && factorPos.y < this.touchStartMax.y;
            }

            public override void PerformTouchStart(Vector2 touchPos)
            {
                this.analog.gameObject.SetActive(true);
                this.analog.SetPosition(touchPos);
                // The origin stays fixed for the whole press, so later offsets are measured from
                // where the finger first landed.
                this.touchStart = touchPos;
            }

            public override void PerformTouchContinue(
                PlayerWeapon weapon,
                Vector2 currentShake)
            {
                // Takes the offset from the press origin, not the per-frame movement. Because
                // RotateFor adds to the weapon's target, holding the finger off-centre keeps
                // turning the weapon every frame, like a joystick.
                var diff = Input.GetTouch(0).position - this.touchStart;
                this.analog.SetFingerOffset(diff);

                // Control rotation speed using Screen DPI
                var screenD = diff / Screen.dpi;
                // Example: 160 px of offset at 160 dpi is one inch, which is then multiplied by
                // rotationSpeed before shake is added.
                var rotationD = screenD * BetterSingleton<GlobalConfig>.get.rotationSpeed;
                rotationD += currentShake;
                weapon.RotateFor(rotationD);
            }

            public override void PerformTouchEnd()
            {
                this.analog.gameObject.SetActive(false);
            }

            /// <summary>
            /// Converts pixels to fractions of the screen, 0 at the left and bottom edges and 1 at
            /// the right and top.
            /// </summary>
            private Vector2 GetFactorTouchPos(Vector2 touchPos)
            {
                return new Vector2(touchPos.x / Screen.width, touchPos.y / Screen.height);
            }

            public override void HideAll()
            {
                this.analog.gameObject.SetActive(false);
            }
        }

        [Serializable]
        public class SlinghshotPlayerInputBehaviour : PlayerInputBehaviour
        {
            /// <summary>
            /// Its scaleFactor turns the analog widget's canvas size into pixels in Init.
            /// </summary>
            public Canvas inputCanvas;

            public Vector2 offset = new Vector2(0, 1);

            public Vector2 multiplier = new Vector2(1, 4);

            public Animator startButton;

            public RectTransform analog;

            /// <summary>
            /// Init sets it to a quarter of the analog rect's scaled diagonal in pixels; example:
            /// 200×200 at scale 1 and canvas factor 1 gives about 70.7.
            /// </summary>
            private float minDistanceToStart;

            private Vector2 touchStart;

            /// <summary>
            /// Shows the start button and hides the analog widget. It takes the analog rect's
            /// position as the fixed anchor that later finger offsets are measured from.
            /// </summary>
            public override void Init()
            {
                this.startButton.gameObject.SetActive(true);
                this.analog.gameObject.SetActive(false);
                this.minDistanceToStart = Vector2.Scale(
                    this.analog.GetComponent<RectTransform>().sizeDelta,
                    this.analog.transform.localScale).magnitude * this.inputCanvas.scaleFactor /4f;
                this.touchStart = this.analog.GetComponent<RectTransform>().position;
            }

            /// <summary>
            /// Accepts a press only inside the start button's rect, unlike the free analog mode's
            /// screen-fraction bounds.
            /// </summary>
            public override bool TouchStartCorrect(Vector2 touchPos)
            {
                return RectTransformUtility.RectangleContainsScreenPoint(
                    this.startButton.GetComponent<RectTransform>(),
                    touchPos);
            }

            /// <summary>
            /// Only hides the start button; the anchor set in Init is kept, so the press position
            /// itself is not stored.
            /// </summary>
            public override void PerformTouchStart(Vector2 touchPos)
            {
                this.startButton.SetBool("Hide", true);
            }

            /// <summary>
            /// Example on a 1000×2000 screen with anchor (500, 400), finger (600, 200) and no
            /// shake: offset (100, -200), inside the clamp; scaled (0.1, -0.1); plus offset (0.1,
            /// 0.9); times multiplier (0.1, 3.6); plus 0.5 gives (0.6, 4.1).
            /// </summary>
            public override void PerformTouchContinue(PlayerWeapon weapon, Vector2 currentShake)
            {
                var rotation = Input.GetTouch(0).position - this.touchStart;
                // Allows pulling down by up to half the screen height and up by up to 40% of it.
                rotation.y = Mathf.Clamp(rotation.y, -Screen.height * 0.5f, Screen.height * 0.4f);
                // Shake is added before the pixel-to-fraction scaling, so here it acts in pixels.
                rotation += currentShake;
                rotation.Scale(new Vector2(1f/Screen.width, 1f/Screen.height));
                rotation = rotation + this.offset;
                rotation.Scale(this.multiplier);
                rotation += new Vector2(0.5f, 0.5f);

                // Control rotation
                weapon.RotateToPercent(rotation);
            }

            /// <summary>
            /// Shows the start button again through its animator and hides the analog widget.
            /// </summary>
            public override void PerformTouchEnd()
            {
                this.startButton.SetBool("Hide", false);
                this.analog.gameObject.SetActive(false);
            }

            /// <summary>
            /// Deactivates the start button's whole GameObject, unlike PerformTouchEnd; Init
            /// reactivates it.
            /// </summary>
            public override void HideAll()
            {
                this.analog.gameObject.SetActive(false);
                this.startButton.gameObject.SetActive(false);
            }
        }
    }
}
