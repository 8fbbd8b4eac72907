// The host's part of Unity's scenes, which are not written: each scene is built in code when the stand-in loads it,
// wired as the scripts' public fields imply. There is no art: panels, bars, slots and icons are plain objects.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds every scene in code. Each build creates a fresh hidden root, puts all of the scene's
/// objects under it and then shows it.
/// </summary>
public static class Scenes
{
    // The camera's size in pixels: a screen point (x, y) is the world point (x / 10 - 90, y / 10 - 60).
    public const int Width = 1800;
    /// <summary>
    /// Host.Drag inverts the mapping above with these sizes, multiplying by Width / 180 and Height
    /// / 130, which is 10 each. A card at world point (-70, -45) therefore begins its drag at
    /// screen point (200, 150).
    /// </summary>
    public const int Height = 1300;

    // The names of the cards and panels, which the status line lists while they are on screen.
    public static readonly HashSet<string> Listed = new HashSet<string>();
    /// <summary>
    /// The default parent for Make. Build replaces it on each load.
    /// </summary>
    static GameObject root;

    public static void Load(int buildIndex)
    {
        // The builder is registered before the load so that scene 0, and any scene loaded
        // afterwards, is built by Build from its index.
        SceneManager.sceneBuilder = Build;
        SceneManager.LoadScene(buildIndex);
    }

    static void Build(int buildIndex)
    {
        root = new GameObject("Scene");
        // The root stays hidden while the scene is wired and is shown at the end, so no object
        // under it is active while its fields are still unset.
        root.SetActive(false);
        // Index 2 is the game. Indices 0 and 1 are the menu and intro, each with a StartGame.
        // Indices 3 to 5 are end screens whose QuitEnd leads back to scene 0. For example, index 4
        // picks "Suicided". Any index above 5 throws from the array lookup.
        if (buildIndex == 2)
        {
            BuildGame();
        }
        else if (buildIndex < 2)
        {
            Card(buildIndex == 0 ? "Menu" : "Intro").AddComponent<StartGame>();
        }
        else
        {
            Card(new[] { "ShareCollapsed", "Suicided", "TimeUp" }[buildIndex - 3]).AddComponent<QuitEnd>().targetSceneIndex = 0;
        }
        root.SetActive(true);
    }

    static void BuildGame()
    {
        GameObject view = Make("Main Camera");
        view.tag = "MainCamera";
        Camera camera = view.AddComponent<Camera>();
        // Camera.main.ScreenToViewportPoint divides by these sizes, so screen point (900, 650)
        // becomes viewport point (0.5, 0.5).
        camera.pixelWidth = Width;
        camera.pixelHeight = Height;
        GameObject phone = Card("Telephone");
        phone.tag = "Telephone";
        // OverlapPointAll counts a world point as on the telephone when it lies within 10 of the
        // telephone's position on both x and y.
        phone.AddComponent<Collider2D>().size = new Vector3(20, 20);
        // One hidden highlight object is shared as PhoneHighlight by every decision card.
        GameObject highlight = Card("PhoneHighlight", false);

        GameObject game = Make("Game");
        GameManager manager = game.AddComponent<GameManager>();
        manager.Share = 100;
        manager.Capital = 10;
        manager.Interval = 1;
        manager.ShareInterval = 2;
        manager.AgentandSuicide = 30;
        manager.SharecauseDie = Card("SharecauseDie", false);
        UIManager ui = game.AddComponent<UIManager>();
        ui.CapitalNum = Make("CapitalNum").AddComponent<Text>();
        ui.ShareNum = Make("ShareNum").AddComponent<Text>();
        TimeLine timeLine = game.AddComponent<TimeLine>();
        timeLine.WholeTime = 180;
        timeLine.Timeline = Bar(game, "Timeline");
        timeLine.TimeUsedupWIn = Card("TimeUsedupWIn", false);
        game.AddComponent<StopTime>();
        DrawStock stock = game.AddComponent<DrawStock>();
        stock.RiseStock = Make("RiseStock", null, false);
        stock.FallStock = Make("FallStock", null, false);
        // The stock drawing's rise and fall objects start hidden, and its start point sits at
        // (-60, 20).
        stock.startPoint = Make("StockStart", null, true, -60, 20).transform;
        SoundForUI sound = game.AddComponent<SoundForUI>();
        sound.MouseHover = Sound("MouseHover");
        sound.DragFinished = Sound("DragFinished");
        game.AddComponent<ForComponentAnimation>().OneHand = Make("OneHand", null, true, 60, 40);

        EventPanel panel = game.AddComponent<EventPanel>();
        // Three slots spaced 40 apart on the row y = 40, which is also the local height Event
        // gives its cards.
        panel.RandomEventParents = new List<GameObject> { Make("Slot1", null, true, -40, 40), Make("Slot2", null, true, 0, 40), Make("Slot3", null, true, 40, 40) };
        // The random event cards are hidden templates, one for Media and one for Nation, each
        // tagged with its name.
        panel.RandomEventCards = new List<GameObject> { RandomEvent("Media"), RandomEvent("Nation") };
        panel.CreateRandomEventMin = 8;
        panel.CreateRandomEventMax = 15;
        panel.Difficulty = 1;
        panel.TimeforChangeDifficulty = 30;

        EventCardNormal fbi = SpecialEvent("FBI", 2, 15);
        EventCardNormal cut = SpecialEvent("Cut", 1, 10);
        cut.EventCutFinish = true;
        // SellShort is reached only through the Cut card, and SecondInvestigate only through
        // HushUp.
        cut.EventSellShort = SpecialEvent("SellShort", 2, 10).EventCarditself;
        GameObject secondInvestigate = SpecialEvent("SecondInvestigate", 2, 10).EventCarditself;

        // The decision cards sit 20 apart along y = -45, at x = -70, -50, -30, -10, 10 and 30.
        // Only AgentSecond starts hidden.
        NDCtoShare agent = Decision("Agent", -70, 5, highlight, true);
        NDCtoShare agentSecond = Decision("AgentSecond", -50, 5, highlight, false);
        agent.EnableAffectShare = agentSecond.EnableAffectShare = true;
        agent.ActionAffectShare = agentSecond.ActionAffectShare = 3;
        // This chain sets all four lifetimes to 5, replacing the 3 that Decision gave both agent
        // action cards.
        agent.actionexist = agent.enteractionexistagain = agentSecond.actionexist = agentSecond.enteractionexistagain = 5;
        manager.AgentSecond = agentSecond.Actioncarditself.transform.parent.gameObject;
        NDCtoShare bribingMedia = Decision("BribingMedia", -30, 3, highlight, true);
        bribingMedia.EnableDestroyEventCardMedia = true;
        NDCtoShare bribingRatingAgency = Decision("BribingRatingAgency", -10, 3, highlight, true);
        bribingRatingAgency.EnableDestroyEventCarNation = true;
        // Both bribing cards get the same add-event settings, matched to the FBI card. They differ
        // only in which random event they destroy.
        foreach (NDCtoShare bribing in new[] { bribingMedia, bribingRatingAgency })
        {
            bribing.EnableAddEventCard = true;
            bribing.EventHappenNeed = 2;
            bribing.MatchthisCardEvent = fbi.EventCarditself;
        }
        NDCtoShare lawyer = Decision("Lawyer", 10, 5, highlight, true);
        lawyer.EnableDestroyEventCarFBI = true;
        lawyer.FBICardtoDetroy = fbi.EventCarditself;
        NDCtoShare hushUp = Decision("HushUp", 30, 4, highlight, true);
        hushUp.EnableAddEventCardCut = true;
        hushUp.EventHappenNeedCut = 2;
        hushUp.MatchthisCardEventCut = cut.EventCarditself;
        hushUp.MatchthisCardEventSecondInvestigate = secondInvestigate;

        FBIInvestigate investigate = fbi.EventCarditself.AddComponent<FBIInvestigate>();
        investigate.objectToCheck = fbi.EventCarditself;
        investigate.BribingMedia = bribingMedia.Actioncarditself.transform.parent.gameObject;
        investigate.BribingRatingAgency = bribingRatingAgency.Actioncarditself.transform.parent.gameObject;

        // The Suicide card starts hidden at (50, -45), at the right-hand end of the decision row.
        manager.Suicide = Card("Suicide", false, 50, -45);
        manager.Suicide.AddComponent<Suicide>().SuicidecauseDie = Card("SuicidecauseDie", false);
        manager.Suicide.AddComponent<SuicideCard>();
    }

    /// <summary>
    /// The position is local, so it is relative to the parent, which is the scene root unless
    /// another parent is given. Visibility is set last.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool shown = true, float x = 0, float y = 0)
    {
        var made = new GameObject(name);
        made.transform.parent = (parent ?? root).transform;
        made.transform.localPosition = new Vector3(x, y);
        made.SetActive(shown);
        return made;
    }

    /// <summary>
    /// Same as Make, but the name is also recorded for the status line. Note that the parent
    /// argument comes last here.
    /// </summary>
    static GameObject Card(string name, bool shown = true, float x = 0, float y = 0, GameObject parent = null)
    {
        Listed.Add(name);
        return Make(name, parent, shown, x, y);
    }

    /// <summary>
    /// A child carrying an Image, named "Bar" unless told otherwise.
    /// </summary>
    static GameObject Bar(GameObject owner, string name = "Bar")
    {
        GameObject bar = Make(name, owner);
        bar.AddComponent<Image>();
        return bar;
    }

    static GameObject Sound(string name)
    {
        GameObject sound = Make(name, null, false);
        // Every UI sound gets a half-second clip on a hidden object.
        sound.AddComponent<AudioSource>().clip = new AudioClip { length = 0.5f };
        return sound;
    }

    // An event card kept hidden: a prefab for the random ones, shown by the scripts for the special ones.
    static EventCardNormal Event(string name, float affectShare, float exist)
    {
        // The card is hidden at local point (0, 40), and both of its lifetime fields start at the
        // same value.
        GameObject card = Card(name, false, 0, 40);
        EventCardNormal eventCard = card.AddComponent<EventCardNormal>();
        eventCard.EventCarditself = card;
        eventCard.existprogressbackground = Bar(card);
        eventCard.EventAffectShare = affectShare;
        eventCard.eventexist = eventCard.enterevenexistagain = exist;
        return eventCard;
    }

    static GameObject RandomEvent(string name)
    {
        // Every random event has share effect 1 and a lifetime of 10.
        EventCardNormal eventCard = Event(name, 1, 10);
        eventCard.RandomEventCard = true;
        eventCard.EventCarditself.tag = name;
        return eventCard.EventCarditself;
    }

    static EventCardNormal SpecialEvent(string name, float affectShare, float exist)
    {
        EventCardNormal eventCard = Event(name, affectShare, exist);
        eventCard.SpecialEVentCard = true;
        return eventCard;
    }

    // A decision card with its own action card, which shows on the telephone when the card is played.
    static NDCtoShare Decision(string name, float x, int useMoney, GameObject highlight, bool shown)
    {
        GameObject card = Card(name, shown, x, -45);
        // Each decision card gets a "Dark" child and a "Progress" bar.
        Make("Dark", card);
        Bar(card, "Progress");
        NormalDesicionCard decision = card.AddComponent<NormalDesicionCard>();
        decision.objectPrefab = Make(name + "Icon", null, false);
        decision.PhoneHighlight = highlight;
        decision.waitTime = 5;
        decision.useMoney = useMoney;
        // The action card is a child of the decision card at local point (-x, 45), which cancels
        // the card's own (x, -45). The action card therefore lands at the world origin with the
        // telephone. For example, Agent at (-70, -45) plus (70, 45) gives (0, 0).
        decision.tipOnPhone = Card(name + "Action", true, -x, 45, card);
        NDCtoShare action = decision.tipOnPhone.AddComponent<NDCtoShare>();
        action.Actioncarditself = decision.tipOnPhone;
        action.existactionprogressbackground = Bar(action.Actioncarditself);
        // Action cards last 3 unless the caller overrides it, as it does for the two agents.
        action.actionexist = action.enteractionexistagain = 3;
        return action;
    }
}
