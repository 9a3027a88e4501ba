/*
 * Holds game-wide tuning values in one singleton component reached through GlobalConfig.get. These
 * cover scoring, input and shake, enemy attack and main camera field-of-view animation, among
 * others.
 */
using Common.Utils;
using UnityEngine;

namespace Gameplay {
	public class GlobalConfig : BetterSingleton<GlobalConfig> {
		public int pointsHeart = 100;
		public int pointsHead = 80;
		public int pointsMinBody = 10;
		public int pointsMaxBody = 75;
		public int bestTargetPoints = 100;
		public AnimationCurve bestTargetPointsCurve = AnimationCurve.Linear(0, 1, 1, 0);
		public AnimationCurve distanceToSCore = AnimationCurve.Linear(0, 1, 1, 0);
		public float beforeSuccessWaitDuration = 1f;
		public float beforeFailureWaitDuration = 0.5f;

		[Header("Input")]
		public float rotationSpeed = 5;
		public float rotationSmoothing = 1;
		public float weaponSmoothSpeed = 5;
		public float weaponMaxShakeSize = 10;
		public float arrowFlyingShakeFactor = 0.05f;
    public float arrowHitShakeDuration = 0.5f;
    public float arrowHitShakeLengthMin = 0.5f;
    public float arrowHitShakeLengthMax = 1.5f;
    public float arrowHitShakePower = 0.5f;
    [Range(0, 3)]
    public float arrowHitShakeDamp = 0.5f;
    public AnimationCurve weaponShakeFactorByTime;
    public float windMaxPower = 10;
		/// <summary>
		/// NavMeshEnemyMovement starts an attack once the enemy is heading for its last path point
		/// and is closer than this to its target, measured as full 3D distance.
		/// </summary>
		public float attackDistance = 2;
    /// <summary>
    /// The fraction of horizontal attack progress after which the attack ends. A value of 0.9 with
    /// a 2 s curve ends the attack at 1.8 s.
    /// </summary>
    public float attackEndFactor = 0.9f;
    /// <summary>
    /// The time of the last key sets the attack duration. The curve's value drives the vertical
    /// blend from the start height to the target height.
    /// </summary>
    public AnimationCurve attackYCurve = AnimationCurve.Linear(0,0,2,1);
    /// <summary>
    /// Range attributes only limit values set in the inspector, not values assigned from code.
    /// </summary>
    [Range(0, 1)]
    public float dieTimeScale = 0.5f;
    public float runHitCameraMaxDuration = 2f;
    [Range(0, 100)]
    public int minPointsToDoubleBlood = 50;

    /// <summary>
    /// Serializable so that its fields show as one nested group in the inspector.
    /// </summary>
    [System.Serializable]
    public class TemporaryConfig {
      public float bowShootPower;
      public float bowReloadTime;
      public float scopeZoomFoV;
      public float scopeZoomInSpeed;
      public float arrowWindResistance;
    }
    public TemporaryConfig temporaryConfig;

		[Header("Main Camera Fov Animation")]
		public float cameraFovMain = 40;
		public float cameraFovIntro = 50;
		public float cameraFovZoomIntroDuration = 0.5f;
		public EaseType cameraFovZoomIntroEaseType = EaseType.OutCirc;
		public float cameraFovZoomOutDuration = 0.25f;
		public EaseType cameraFovZoomInEaseType;
		public EaseType cameraFovZoomOutEaseType;
		public float cameraFovEaseAmplitude = 1f;
		public float cameraFovEaseAmplitudeDuration = 1;
    public float enemyKnockoffPower = 10;

		public string seeOtherGamesAndroid = string.Empty;
		public string seeOtherGamesIOS = string.Empty;
		public string removeAdsAndroid = string.Empty;
		public string removeAdsIOS = string.Empty;
		public string iOSAppId = string.Empty;
		public float shake = 0;

    [Header("V2 settings")]
    public float heightToShadowScaleDivider = 10;
  }
}
