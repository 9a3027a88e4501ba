/*
 * Hosts the bot test UI. Spawn clicks create bots from the input fields and queue them, and Update
 * moves one queued bot into play every 0.2 seconds and calls every active bot's Action each frame.
 * Every two seconds it rebuilds a trophy-sorted ranking table. The logs and RankingLines lists are
 * public and read by row components through Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BottleClient;
using Com.Dorvoro.Mango.Pvp;
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using UnityEngine;
using UnityEngine.UI;

public class BotManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start. Row components return early while it is still null.
    /// </summary>
    public static BotManager Instance;
    public InputField hostInput;
    public InputField portInput;
    public InputField strengthInput;
    public InputField numBotsInput;
    public BarrelScrollVertical logScroll;
    public BarrelScrollVertical rankingScroll;
    public Button spawnBtn;
    public Button pauseBtn;
    public Text ranking;
    private bool isPaused = false;

    private List<Bot> bots = new List<Bot>();
    private float timeToNextBot;

    /// <summary>
    /// Keys decrease with each entry and SortedList orders them ascending, so position 0 is the
    /// newest log. For example, entries keyed 1, 0, -1 are listed -1, 0, 1.
    /// </summary>
    public SortedList<int, string> logs = new SortedList<int, string>();
    private int lastLogIdx = 1;

    private float toNextRankingUpdate = 2;

    // Start is called before the first frame update
    void Start()
    {
        spawnBtn.onClick.AddListener(onSpawnClick);
        pauseBtn.onClick.AddListener(onPauseClick);
        logScroll.Init(1000, 0);
        rankingScroll.Init(10000, 0);
        rankingScroll.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
        Instance = this;
    }

    private void onPauseClick()
    {
        isPaused = !isPaused;
    }

    void Log(string log, int level)
    {
        // Levels 2 and 3 are wrapped in rich-text color tags, and other levels are stored
        // unchanged.
        if(level == 2)
        {
            log = "<color=#725C00>" + log + "</color>";
        }
        if(level == 3)
        {
            log = "<color=red>" + log + "</color>";
        }
        logs.Add(lastLogIdx--, log);
        logScroll.Refresh(1000);
    }

    private Queue<Bot> botsToAdd = new Queue<Bot>();
    private void onSpawnClick()
    {
        // The count and every field are parsed with Parse, so a malformed value throws. Bots built
        // before the failure stay queued.
        for (int i = 0; i < int.Parse(numBotsInput.text); i++)
        {
            Bot bot = new Bot(hostInput.text, ushort.Parse(portInput.text), double.Parse(strengthInput.text),
                Log);
            botsToAdd.Enqueue(bot);
        }
    }

    public Bot GetBot(long playerId)
    {
        foreach (var bot in bots)
        {
            if (bot.playerId == playerId)
                return bot;
        }

        return null;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPaused)
            return;
        
        // At most one bot starts per 0.2 seconds, which spaces out their connections and logins.
        if (timeToNextBot <= 0 && botsToAdd.Count > 0)
        {
            bots.Add(botsToAdd.Dequeue());
            timeToNextBot = 0.2f;
        }

        // Clamped at zero so that time spent with an empty queue does not build up a burst of
        // additions.
        timeToNextBot = Mathf.Max(0, timeToNextBot - Time.deltaTime);

        foreach (var bot in bots)
        {
            bot.Action();
        }

        toNextRankingUpdate -= Time.deltaTime;
        if (toNextRankingUpdate < 0)
        {
            toNextRankingUpdate = 2;
            var botsArray = bots.ToArray();
            // Negating the comparison sorts by descending trophies.
            Array.Sort(botsArray, (a, b) => -a.Trophies.CompareTo(b.Trophies));
            var sb = new StringBuilder();
            int idx = 0;
            // The header takes index 0, so the bot ranked n lands at index n, matching its printed
            // rank.
            RankingLines.Clear();
            RankingLines.Add(
                "  #  trophy plrId  strength             state              num_played   leagueId\n");
            foreach (var bot in botsArray)
            {
                idx++;
                RankingLines.Add(String.Format("  {0,3}   {1,3}   {2,3}   {3,3}   {4,25}   {5,3}   {6, 5}\n", idx, bot.Trophies, bot.playerId, bot.strength, bot.currentState, bot.NumMatches, bot.leagueId));
            }

            rankingScroll.Refresh(10000);
        }
    }

    /// <summary>
    /// Only bots already moved from the queue into the active list are disposed.
    /// </summary>
    private void OnApplicationQuit()
    {
        foreach (var bot in bots)
        {
            bot.connection.Dispose();
        }
    }

    public List<String> RankingLines = new List<string>();
}
