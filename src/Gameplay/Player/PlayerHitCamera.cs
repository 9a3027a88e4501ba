/*
 * Shows hit feedback: floating point labels on a screen canvas, a hit-text banner, and heart or
 * head shot banners on the shooting window. ShowPoints classifies a hit by comparing its points to
 * the configured heart and head values, then passes a localized label to SpawnPoints, which places
 * a prefab over the hit's screen position. Labels for enemy hits use a separate colour and never
 * trigger the player's banners.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.Player
{
    public class PlayerHitCamera : MonoBehaviour
    {
        public Animator runHitAnimator;

        public GameObject runHitTextContainer;
        public Text runHitText;

        public GameObject pointsPrefab;
        public Canvas pointsCanvas;
        private bool runHitCameraMode;
        private float runHitCameraStartTime;
        public Color playerTextColor;
        public Color enemyTextColor;

        public void StartHitCamera(Vector3 hitPoint, Vector3 hitDir)
        {
        }

        /// <summary>
        /// The banner text is a plus sign followed by the points, for example +10.
        /// </summary>
        public void StartHitCameraWithPoints(Vector3 hitPoint, Vector3 hitDir, int points)
        {
            runHitTextContainer.SetActive(true);
            runHitText.text = string.Format("+{0}", points);
        }

        public void ShowPoints(Vector3 hitPoint, int points, bool enemy = false)
        {
            // Classification uses exact point values; heart is checked first, so it wins if both
            // configured values are equal.
            bool heart = points == GlobalConfig.get.pointsHeart;
            bool head = points == GlobalConfig.get.pointsHead;

            // The cast yields null unless the current window is a ShootingGameWindow, and in that
            // case the banner is skipped.
            var currentWindow = WindowManager.Get.Current() as Game.Shooting.ShootingGameWindow;
            if (heart)
            {
                if (!enemy && currentWindow != null)
                {
                    currentWindow.ShowHeartShot();
                }
                SpawnPoints(hitPoint, points, L.Loc("heart"), enemy);
            }
            else if (head)
            {
                if (!enemy && currentWindow != null)
                {
                    currentWindow.ShowHeadShot();
                }
                SpawnPoints(hitPoint, points, L.Loc("head"), enemy);
            }
            else if (points > 0)
                SpawnPoints(hitPoint, points, L.Loc("body"), enemy);
            else
                SpawnPoints(hitPoint, points, L.Loc("miss"), enemy);

        }


        void ShowHitCamera(Vector3 hitPoint, Vector3 hitDir)
        {
            runHitAnimator.SetBool("Visible", true);

            runHitAnimator.transform.position = hitPoint;

            runHitAnimator.transform.rotation = Quaternion.LookRotation(hitDir);

            runHitCameraMode = true;
            runHitCameraStartTime = Time.time;
        }

        void HideHitCamera()
        {
            runHitCameraMode = false;
        }

        public void SpawnPoints3D(Vector3 position, int points)
        {
            // The rotation points the label's forward from the camera toward it, along the line of
            // sight.
            var newPointsRotation = Quaternion.LookRotation(position - Camera.main.transform.position);
            var newPointsInstance = Instantiate(pointsPrefab, position, newPointsRotation);
            newPointsInstance.GetComponentInChildren<Text>().text = string.Format("+{0}", points);
        }

        public void SpawnPoints(Vector3 position, int points, string additionalText = "", bool enemy = false)
        {
            // Each call creates a new instance under the canvas, and SetAsLastSibling draws it
            // above earlier labels.
            var newPointsInstance = Instantiate(pointsPrefab, pointsCanvas.transform);
            var newPointsInstanceRect = newPointsInstance.GetComponent<RectTransform>();
            newPointsInstanceRect.SetAsLastSibling();

            // The viewport position, in the 0 to 1 range, is used directly as the anchors; its
            // depth component is dropped.
            newPointsInstanceRect.anchorMin = newPointsInstanceRect.anchorMax = Camera.main.WorldToViewportPoint(position);

            var pointsController = newPointsInstance.GetComponent<PointsController>();

            pointsController.Show(points, additionalText, enemy ? enemyTextColor : playerTextColor);
        }

        void Update()
        {
            if (runHitCameraMode && !Input.GetMouseButton(0) && Time.time > runHitCameraStartTime + GlobalConfig.get.runHitCameraMaxDuration)
            {
            }
        }


        private void OnDisable()
        {
        }
    }
}
