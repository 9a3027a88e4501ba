/*
 * Inspector-assigned top-bar widgets: avatar, trophy and currency labels, injected add-currency
 * prefabs, settings and profile buttons, the hide animation, and the coinEnd and pearlEnd
 * RectTransforms.
 */
using UnityEngine;
using UnityEngine.UI;


    public class TopbarConnector :  MonoBehaviour
    {
        public Image avatar;
        public Text trophies;

        public InjectPrefab addGold;
        public InjectPrefab addGems;

        public Text gold;
        public Text gems;

        public Button settingsButton;
        public Button profileButton;

        public PlayAnimationSample playAnimationSample;

        public RectTransform coinEnd;
        public RectTransform pearlEnd;
    }
