/*
 * Drives an in-game debug panel: it builds one DebugCmdBar row per DebugCommand, sends a row's
 * command with its two field texts as a DevCommand, and applies the server's player state from the
 * reply. It also mirrors gold, player ID and trophies, appends Unity log messages to a capped
 * scroll view, and offers panel toggles, scene reload and PlayerPrefs clearing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Com.Dorvoro.Roommultiplayer.Messages;

/// <summary>
/// Describes one debug command; each fluent setter returns the same instance so hints and defaults
/// chain in one expression.
/// </summary>
public class DebugCommand
{
    public string command;

    public string p1hint = string.Empty;
    public string p2hint = string.Empty;
    public string p1default = string.Empty;
    public string p2default = string.Empty;

    public DebugCommand(string command)
    {
        this.command = command;
    }

    public DebugCommand P1Hint(string hint) { p1hint = hint; return this; }
    public DebugCommand P2Hint(string hint) { p2hint = hint; return this; }

    public DebugCommand P1Default(string value) { p1default = value; return this; }
    public DebugCommand P2Default(string value) { p2default = value; return this; } 
}

public class DebugConnector : MonoBehaviour
{
    public Button closeBtn;
    public Button toggleBtn;
    public Button logBtn;
    public Button reloadBtn;
    public Button playerPrefsBtn;
    public Button heyzapSuiteBtn;
    public RectTransform list;

    public Text gold;
    public Text playerId;
    public Text trophies;
    public GameObject panel;

    public GameObject logPanel;
    public Text log;
    public ScrollRect logScroll;

    public Text versionNumber;

    private List<DebugCommand> commands = new List<DebugCommand>();

    void Start()
    {
        GlobalManager.instance.debug = this;

        // Removes children already under list so only the rows added below remain; Destroy takes
        // effect at the end of the frame, after this loop.
        foreach (Transform t in list)
            Destroy(t.gameObject);

        add(new DebugCommand("addSC").P1Hint("sc to add").P1Default("10000"));
        add(new DebugCommand("addHC").P1Hint("hc to add").P1Default("1000"));
        add(new DebugCommand("addGear").P1Hint("gear id").P2Hint("quantity"));
        add(new DebugCommand("add_all_gear").P1Hint("quantity").P1Default("100"));
        add(new DebugCommand("preset").P1Hint("reel id").P2Hint("rod id"));
        add(new DebugCommand("chest_info").P1Hint("chest id"));
        add(new DebugCommand("add_duel_chest"));
        add(new DebugCommand("model_reload"));
        add(new DebugCommand("add_powerplays").P1Default("100").P1Hint("num").P2Hint("pp id (optional)"));
        add(new DebugCommand("add_round_won").P1Hint("rounds num"));
        add(new DebugCommand("trophies").P1Default("1000"));
        add(new DebugCommand("end_leagues").P1Hint("league id")); 

        closeBtn.onClick.AddListener(onClose);
        toggleBtn.onClick.AddListener(onToggle);
        // reloadBtn is optional; when assigned it loads the scene named Initial.
        if (reloadBtn != null)
            reloadBtn.onClick.AddListener(() => SceneManager.LoadScene("Initial"));
        logBtn.onClick.AddListener(onLogClick);
        playerPrefsBtn.onClick.AddListener(clearPlayerPrefs);

        panel.SetActive(false);
        logPanel.SetActive(false);

        Player.Get.OnChange += refreshPlayerInfo;

        Application.logMessageReceived += handleLog;

        versionNumber.text = Application.version;

        // Fills the info labels at once instead of waiting for the first OnChange.
        refreshPlayerInfo(Player.Get);
    }

    void clearPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
    }

    private bool onBottom = true;
    /// <summary>
    /// Records whether the log view sits at the bottom (normalized position under 0.01, where 0 is
    /// the bottom), so handleLog auto-scrolls only when the user has not scrolled up.
    /// </summary>
    public void onScrollDrag()
    {
        onBottom = logScroll.verticalNormalizedPosition < 0.01f;
    }

    private void handleLog(string logString, string stackTrace, LogType type)
    {
        // Each message follows a blank line; the stack trace and log type are ignored.
        string newLog = log.text + "\n\n" + logString;
        // Past 10000 characters the older half is dropped, then the text is cut again just after
        // the first '</' found in its first 5000 characters. E.g. at 10400 characters the last
        // 5200 remain; if '</' sits at index 40, the kept text starts at index 49.
        if (newLog.Length > 10000)
        {
            newLog = newLog.Substring(newLog.Length / 2);
            for (int i = 0; i < 5000; i++)
                if (newLog[i] == '<' && newLog[i + 1] == '/')
                {
                    newLog = newLog.Substring(i + 9);
                    break;
                }
        }

        log.text = newLog;
        if (onBottom) logScroll.verticalNormalizedPosition = 0f;
    }

    void onLogClick()
    {
        logPanel.SetActive(!logPanel.activeSelf);
    }

    void OnDestroy()
    {
        Player.Get.OnChange -= refreshPlayerInfo;
        Application.logMessageReceived -= handleLog;
    }

    void refreshPlayerInfo(Player plr)
    {
        playerId.text = plr.playerID.ToString();
        gold.text = plr.softCurrency.ToString();
        trophies.text = plr.trophies.ToString();
    }

    void onToggle()
    {
        panel.SetActive(!panel.activeSelf);
    }

    void onClose()
    {
        panel.SetActive(false);
    }

    /// <summary>
    /// Stores the command and builds its row from the DebugCmdBar prefab; SetParent with
    /// worldPositionStays false keeps the prefab's local layout, and scale is reset to one.
    /// </summary>
    public void add(DebugCommand cmd)
    {
        commands.Add(cmd);
        var cmdBar = PrefabManager.Get.CreatePrefab<DebugCmdBar>();
        cmdBar.transform.SetParent(list, false);
        cmdBar.transform.localScale = Vector3.one;

        cmdBar.label.text = cmd.command;
        (cmdBar.p1.placeholder as Text).text = cmd.p1hint;
        (cmdBar.p2.placeholder as Text).text = cmd.p2hint;
        cmdBar.p1.text = cmd.p1default;
        cmdBar.p2.text = cmd.p2default;

        // The lambda captures this row's cmd and cmdBar, so each send button sends its own command
        // with the fields' current text.
        cmdBar.sendBtn.onClick.AddListener(() => onSend(cmd, cmdBar));
    }

    void onSend(DebugCommand cmd, DebugCmdBar cmdBar)
    {
        var msg = new DevCommand();
        msg.Command = cmd.command;
        msg.Param1 = cmdBar.p1.text;
        msg.Param2 = cmdBar.p2.text;

        ConnectionHandler.Get.SendRequest<DevCommandResponse>(msg, OnDevCommandResponse);
    }

    private void OnDevCommandResponse(DevCommandResponse msg)
    {
        // Applies the server's player state, then logs a non-empty result, which handleLog also
        // shows in the panel.
        Player.Get.Refresh(msg.Player);

        if (!string.IsNullOrEmpty(msg.Result))
            Debug.Log(msg.Result);
    }
}
