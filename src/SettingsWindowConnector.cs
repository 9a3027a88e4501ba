/*
 * Inspector-assigned controls for the settings popup: account, language, rename and feedback
 * buttons, the two ToggleButton switches, and the player id and version labels.
 */
using UnityEngine;
using UnityEngine.UI;


    public class SettingsWindowConnector : MonoBehaviour
    {
        public Button closeButton;
        public Button facebookButton;
        public Button googleButton;
        public Button changeNameButton;
        public Button changeLangButton;
        public Image flag;
        public ToggleButton vibrationButton;
        public ToggleButton soundButton;
        public Text playerID;
        public Button feedbackButton;
        public Text versionText;
    }
