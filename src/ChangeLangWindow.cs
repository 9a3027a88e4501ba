/*
 * Shows a popup with one flag button per available language, and the active language's button is
 * disabled and framed as selected. Picking another language saves it and asks the server to
 * disconnect. On the reply it disposes the connection, reloads the active scene and disposes every
 * registered singleton, so the game restarts with texts looked up in the new language.
 */
using Com.Dorvoro.Roommultiplayer.Messages;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// Inspector-assigned references the window reads: the grid that parents the language buttons, the
/// close button and the two frame sprites.
/// </summary>
public class ChangeLangConnector : MonoBehaviour {
    public GridLayoutGroup grid;
    public Button closeBtn;
    public Sprite selectedLanguageSprite;
    public Sprite notSelectedLanguageSprite;

}

public class ChangeLangWindow : AWindow<ChangeLangConnector>  {
    
    public ChangeLangWindow() : base("GUI/Settings/ChangeLangPopup", ESortLayer.POPUP) {
        this.isFullScreen = false;
    }
    public void Start() {
        connector.closeBtn.onClick.AddListener(Close);
        List<string> langList = Model.Get.availableLanguages;
        foreach (var lang in langList) {
            LangButton btn = Singleton<PrefabManager>.Get.CreatePrefab<LangButton>();
            btn.transform.SetParent(this.connector.grid.transform, false);
            btn.flag.sprite = GetFlag(lang);
            btn.lang = lang;
            // The active language's button cannot be clicked, so picking it again cannot set off
            // the restart.
            bool disabled = L.Get.CurrentLang() == lang;
            btn.button.interactable = !disabled;
            btn.frame.sprite = disabled ? connector.selectedLanguageSprite : connector.notSelectedLanguageSprite;
            btn.button.onClick.AddListener(() => {
                L.Get.ChangeLang(btn.lang);
                ConnectionHandler conn = ConnectionHandler.Get;
                // Teardown waits for the disconnect reply. The scene reload reruns Start on Lockit
                // components, which localize their text only once.
                conn.SendRequest<DisconnectResponse>(new Disconnect(), (resp) => {
                    ConnectionHandler.ClearAsyncCallbacks();
                    ConnectionHandler.Get.Dispose();
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                    AllSingletons.singletons.ForEach(s => s.Dispose());
                    AllSingletons.singletons.Clear();
                });
            });
        }
    }

    private void Close() {
        Singleton<WindowManager>.Get.Pop();
    }

    public override void OnFinish() {
    }

    public override void OnFreeze() {
    }

    public override void OnUnfreeze() {
    }

    public override void Update() {
    }

    public static Sprite GetFlag(string lang) {
        return Resources.Load<Sprite>("GUI/Settings/flags/" + lang);
    }
}
