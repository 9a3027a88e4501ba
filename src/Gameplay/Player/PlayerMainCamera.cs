/*
 * Drives the main camera's field of view, and turns the camera to follow the weapon's aim. Reset
 * sets the intro FOV, and IntroDone eases to the main FOV. From then on FixedUpdate zooms in by
 * the gear's scope amount while the weapon animator is in an aim state, and back out when it
 * leaves; MatchDone eases back to the intro FOV. Every fixed step the camera also eases toward a
 * yaw and pitch taken from the weapon's target, with yaw limited against a reference aspect.
 * IsInView is a separate on-screen test against a second camera.
 */
namespace Gameplay.Player
{
    using Common.Behaviours.RotationEffects;
    using Common.Utils;

    using Game;

    using UnityEngine;

    public class PlayerMainCamera : MonoBehaviour
    {
        /// <summary>
        /// INTRO blocks aim-driven zooms until an intro or outro ease finishes; the other two name
        /// the current aim target.
        /// </summary>
        private enum FovMode
        {
            INTRO,

            ZOOM_OUT,

            ZOOM_IN
        }

        public Animator introSlideAnimator;

        public Animator introWeaponBlendAnimator;

        public Camera mainCamera;

        public Camera enemyVisibilityCamera;

        public GameObject bigBonusEffect;

        public GameObject smallBonusEffect;

        /// <summary>
        /// Example: the default (1, 2) gives a reference aspect of 0.5, width over height.
        /// </summary>
        [Header("Configure rotation bounds for weapon based on this aspect")]
        public Vector2 baseAspectVector = new Vector2(1f, 2f);

        public float rotationSmoothSpeed = 0.5f;

        /// <summary>
        /// Registered in rotationsController at index 0 in Start.
        /// </summary>
        public LerpRotationEffect aimLerpModifier = new LerpRotationEffect();



        private float baseAspect
        {
            get
            {
                return this.baseAspectVector.x / this.baseAspectVector.y;
            }
        }

        private PlayerWeapon weapon;

        private PlayerWeaponAnimator weaponAnimator;

        private FovMode fovZooming;

        /// <summary>
        /// Start value of the current ease; each FovStart method sets it from the previous target,
        /// not from the camera's current FOV.
        /// </summary>
        private float lastTargetFov;

        private float targetFov;

        /// <summary>
        /// Together with zoomDuration this gives the ease progress t in FovUpdateZoom.
        /// </summary>
        private float zoomStartTime;

        private float zoomDuration;

        private EaseType easeType;

        private RotationEffectsController rotationsController;

        private PlayerArchery player;

        private void Start()
        {
            // Taken from the singleton rather than a sibling component.
            this.player = BetterSingleton<PlayerArchery>.get;
            this.weapon = this.GetComponent<PlayerWeapon>();
            this.weaponAnimator = this.GetComponent<PlayerWeaponAnimator>();

            this.rotationsController = new RotationEffectsController(false);
            this.rotationsController.AddModifier(0, this.aimLerpModifier);
        }

        /// <summary>
        /// Sets the FOV instantly and enters INTRO. Since FOV already equals the target,
        /// FovUpdateZoom is not called and the mode stays INTRO until IntroDone starts an ease.
        /// </summary>
        public void Reset()
        {
            this.bigBonusEffect.SetActive(false);
            this.smallBonusEffect.SetActive(false);

            float startFov = BetterSingleton<GlobalConfig>.get.cameraFovIntro;
            this.mainCamera.fieldOfView = startFov;
            this.lastTargetFov = this.targetFov = startFov;
            this.fovZooming = FovMode.INTRO;
        }

        private void FixedUpdate()
        {
            // Each switch fires only from the opposite mode, so it starts once per change of aim
            // state and never during INTRO.
            if (this.weaponAnimator.CanApplyZoomIn() && this.fovZooming == FovMode.ZOOM_OUT) {
                this.FovStartZoomIn();
            }
            else if (!this.weaponAnimator.CanApplyZoomIn() && this.fovZooming == FovMode.ZOOM_IN) {
                this.FovStartZoomOut();
            }

            // FovUpdateZoom is the only place INTRO hands over to ZOOM_OUT, so that hand-off needs
            // a step where the FOV still differs from the target and t has reached 1.
            if (this.mainCamera.fieldOfView != this.targetFov) {
                this.FovUpdateZoom();
            }

            this.UpdateCameraRotation();
        }

        public void IntroDone()
        {
            this.FovStartIntroZoomIn();
        }

        public void MatchDone()
        {
            this.FovStartOutroZoomOut();
        }

        private void FovStartIntroZoomIn()
        {
            this.zoomStartTime = Time.time;
            this.zoomDuration = BetterSingleton<GlobalConfig>.get.cameraFovZoomIntroDuration;
            this.easeType = BetterSingleton<GlobalConfig>.get.cameraFovZoomIntroEaseType;
            this.fovZooming = FovMode.INTRO;
            // The ease starts from the previous target value, not the camera's current FOV.
            this.lastTargetFov = this.targetFov;
            this.targetFov = BetterSingleton<GlobalConfig>.get.cameraFovMain;
        }

        private void FovStartOutroZoomOut()
        {
            this.zoomStartTime = Time.time;
            // The outro reuses the intro duration and ease type, and enters INTRO so aim zooms
            // wait for it to finish.
            this.zoomDuration = BetterSingleton<GlobalConfig>.get.cameraFovZoomIntroDuration;
            this.easeType = BetterSingleton<GlobalConfig>.get.cameraFovZoomIntroEaseType;
            this.fovZooming = FovMode.INTRO;
            this.lastTargetFov = this.targetFov;
            this.targetFov = BetterSingleton<GlobalConfig>.get.cameraFovIntro;
        }

        private void FovStartZoomIn()
        {
            this.zoomStartTime = Time.time;
            this.zoomDuration = this.player.gear.scopeZoomInSpeed;
            this.easeType = BetterSingleton<GlobalConfig>.get.cameraFovZoomInEaseType;
            this.fovZooming = FovMode.ZOOM_IN;
            this.lastTargetFov = this.targetFov;
            // Example: main FOV 60 and scope FoV 20 give a target of 40 over the gear's
            // scopeZoomInSpeed seconds.
            this.targetFov = BetterSingleton<GlobalConfig>.get.cameraFovMain - this.player.gear.scopeZoomFoV;
        }

        private void FovStartZoomOut()
        {
            this.zoomStartTime = Time.time;
            this.zoomDuration = BetterSingleton<GlobalConfig>.get.cameraFovZoomOutDuration;
            this.easeType = BetterSingleton<GlobalConfig>.get.cameraFovZoomOutEaseType;
            this.fovZooming = FovMode.ZOOM_OUT;
            this.lastTargetFov = this.targetFov;
            this.targetFov = BetterSingleton<GlobalConfig>.get.cameraFovMain;
        }

        private void FovUpdateZoom()
        {
            // Example: zoom started at 5 with duration 0.5; at time 5.25, t = 0.5, and from 5.5 on
            // it stays clamped at 1.
            var t = Mathf.Clamp((Time.time - this.zoomStartTime) / this.zoomDuration, 0f, 1f);
            this.mainCamera.fieldOfView = Easing.Ease(
                this.easeType,
                this.lastTargetFov,
                this.targetFov,
                t,
                false,
                BetterSingleton<GlobalConfig>.get.cameraFovEaseAmplitude,
                BetterSingleton<GlobalConfig>.get.cameraFovEaseAmplitudeDuration);

            // Clamp returns exactly 1 once the elapsed time reaches the duration, so this exact
            // comparison is met.
            if (t == 1 && this.fovZooming == FovMode.INTRO) {
                this.fovZooming = FovMode.ZOOM_OUT;
            }
        }

        /// <summary>
        /// Uses the standard conversion horizontal = 2·atan(tan(vertical/2)·aspect). Example: 60°
        /// vertical at aspect 0.5 gives about 32.2° horizontal.
        /// </summary>
        private float GetHorizontalFOV(float fov, float aspect)
        {
            var vertFOVRad = fov * Mathf.Deg2Rad;
            var horzFOVRad = 2.0f * Mathf.Atan(Mathf.Tan(vertFOVRad / 2.0f) * aspect);
            return Mathf.Rad2Deg * horzFOVRad;
        }

        private void UpdateCameraRotation()
        {
            // Update rotation bounds
            float baseFov = this.GetHorizontalFOV(BetterSingleton<GlobalConfig>.get.cameraFovMain, this.baseAspect);
            float fov = this.GetHorizontalFOV(this.mainCamera.fieldOfView, this.mainCamera.aspect);
            // Half the reference horizontal FOV minus half the current one. Zooming in narrows the
            // current view and so allows more yaw; for example, 40° against 30° leaves 5° either
            // way.
            var maxYaw = (baseFov / 2f) - (fov / 2f);
            // Pitch room is always half the main vertical FOV, regardless of zoom or aspect.
            var maxPitch = BetterSingleton<GlobalConfig>.get.cameraFovMain / 2f;
            // A target at 0.75 screen width gives a yaw factor of 0.5, which means half of maxYaw.
            float yawFactor = this.weapon.GetCurrentYRotationFactor();
            float pitchFactor = this.weapon.GetCurrentXRotationFactor();

            Quaternion current = this.mainCamera.transform.localRotation;
            Quaternion intended = Quaternion.Euler(new Vector3(maxPitch * pitchFactor, maxYaw * yawFactor, 0));
            // Covers a fixed fraction of the remaining angle each fixed step; for example, 0.5
            // halves the gap every step.
            this.mainCamera.transform.localRotation = Quaternion.Lerp(current, intended, this.rotationSmoothSpeed);
        }

        /// <summary>
        /// Tests only the bounds centre, so a renderer whose centre is off screen counts as out of
        /// view. A negative z means the point is behind the camera.
        /// </summary>
        public bool IsInView(Renderer meshRenderer)
        {
            var viewportPosition = this.enemyVisibilityCamera.WorldToScreenPoint(meshRenderer.bounds.center);
            if (viewportPosition.z < 0f) {
                return false;
            }

            if (viewportPosition.x < 0f || viewportPosition.x > Screen.width || viewportPosition.y < 0f
                || viewportPosition.y > Screen.height) {
                return false;
            }

            return true;
        }
    }
}
