// One test a job of ../shared/JOBS.md, through the host's scenes, frames and input calls, then the branches the jobs rest on.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine's objects, scene index, coroutines and clock are static and never reset here, so each
/// test starts by loading a scene and counts its times from there.
/// </summary>
public class JobTests
{
    /// <summary>
    /// SceneManager defers a load only while a frame runs, so a load asked for by a direct call
    /// here is visible at once.
    /// </summary>
    static int Scene => SceneManager.GetActiveScene().buildIndex;
    static string CapitalText => UIManager.instance.CapitalNum.text;
    static string ShareText => UIManager.instance.ShareNum.text;

    /// <summary>
    /// Named also finds hidden objects and throws when none matches; OnScreen keeps only objects
    /// active in the hierarchy, in the order they were created.
    /// </summary>
    static GameObject Named(string name) => Engine.Objects.First(found => found.name == name);
    static List<GameObject> OnScreen(params string[] names) => Engine.Objects.Where(found => found.activeInHierarchy && names.Contains(found.name)).ToList();
    static bool Shown(string name) => OnScreen(name).Count > 0;
    static float Fill(GameObject bar) => bar.GetComponent<Image>().fillAmount;

    // The game scene with Share held still but for what a test does, and no random event.
    static GameManager Quiet()
    {
        Scenes.Load(2);
        GameManager manager = Host.Find<GameManager>();
        manager.ShareInterval = 1000;
        EventPanel panel = Host.Find<EventPanel>();
        panel.CreateRandomEventMin = panel.CreateRandomEventMax = 1000;
        return manager;
    }

    [Fact]
    public void MenuAndIntroStartTheGameAndExitQuits()
    {
        Scenes.Load(0);
        // StartGame is looked up again after each load: the first press goes from scene 0 to 1,
        // the second from 1 to 2.
        Host.Find<StartGame>().Startmanu();
        Assert.Equal(1, Scene);
        Host.Find<StartGame>().Startmanu();
        Assert.Equal(2, Scene);
        Scenes.Load(0);
        Host.Find<StartGame>().ExitGame();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void CapitalRisesAndShareFallsOnTheTexts()
    {
        Scenes.Load(2);
        Engine.Frame(0);
        Assert.Equal(("10", "100"), (CapitalText, ShareText));
        // Forty frames of 0.05 s; the texts are expected 2 higher and 2 lower than at the start.
        Host.Wait(2);
        Assert.Equal(("12", "98"), (CapitalText, ShareText));
    }

    [Fact]
    public void SuicideCardAndSecondAgentArriveLate()
    {
        Quiet().AgentandSuicide = 1;
        // 0.9 s is too early and 1.1 s late enough, so both appear between those times.
        Host.Wait(0.9f);
        Assert.False(Shown("Suicide") || Shown("AgentSecond"));
        Host.Wait(0.2f);
        Assert.True(Shown("Suicide") && Shown("AgentSecond"));
    }

    [Fact]
    public void RandomEventsFillFreeSlotsOnlyAndComeFaster()
    {
        Quiet();
        EventPanel panel = Host.Find<EventPanel>();
        panel.RandomEventCards.RemoveAt(1);
        panel.CreateRandomEventMin = panel.CreateRandomEventMax = 1;
        panel.TimeforChangeDifficulty = 4;
        panel.Difficulty = 0.5f;
        // At one event a second, 3.1 s allows three, and the count of 3 at 5.1 s shows that no
        // card lands on a filled slot.
        Host.Wait(3.1f);
        Assert.All(panel.RandomEventParents, slot => Assert.Equal("Media", slot.transform.Find("Media")?.name));
        Host.Wait(2);
        Assert.Equal(3, OnScreen("Media").Count);
        Assert.Equal(0.5f, panel.CreateRandomEventMax);
        // Destroy here acts at once and unparents the card, so the slot is empty right away; the 1
        // s wait, past the new 0.5 maximum, refills it.
        Object.Destroy(panel.RandomEventParents[1].transform.Find("Media").gameObject);
        Host.Wait(1);
        Assert.Equal(1, panel.RandomEventParents[1].transform.childCount);
    }

    [Fact]
    public void RandomEventCardLowersShareUntilItIsDestroyed()
    {
        Quiet();
        EventPanel panel = Host.Find<EventPanel>();
        panel.RandomEventCards.RemoveAt(1);
        panel.RandomEventParents.RemoveRange(1, 2);
        panel.CreateRandomEventMin = panel.CreateRandomEventMax = 1;
        Host.Wait(6.1f);
        Assert.Equal("95", ShareText);
        Assert.InRange(Fill(OnScreen("Media")[0].transform.Find("Bar").gameObject), 0.45f, 0.55f);
        Host.Wait(5);
        Assert.Equal("90", ShareText);
        Assert.False(Shown("Media"));
    }

    [Fact]
    public void SpecialEventCardShownAgainLastsItsFullTime()
    {
        Quiet();
        GameObject fbi = Named("FBI");
        // FBI starts hidden and Named still finds it; each SetActive(true) sends OnEnable again,
        // so each showing restarts its bar and timer: shown at 14.9 s, hidden at 15.1 s, Share 70
        // and then 40.
        for (int shown = 1; shown <= 2; shown++)
        {
            fbi.SetActive(true);
            Host.Wait(0.1f);
            Assert.InRange(Fill(fbi.transform.Find("Bar").gameObject), 0.95f, 1f);
            Host.Wait(14.8f);
            Assert.True(fbi.activeSelf);
            Host.Wait(0.2f);
            Assert.False(fbi.activeSelf);
            Assert.Equal(100f - 30 * shown, GameManager.instance.Share);
        }
    }

    [Fact]
    public void ShareCollapseShowsItsPanelAndLoadsTheNextScene()
    {
        Quiet().Share = 3;
        Named("FBI").SetActive(true);
        Host.Wait(2);
        // Starting from 3, a text of 0 means Share stops at zero instead of going negative.
        Assert.Equal("0", ShareText);
        Assert.True(Shown("SharecauseDie"));
        Host.Wait(2);
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void DecisionCardIsPlayedOnTheTelephoneOnlyWhenReady()
    {
        GameManager manager = Quiet();
        Host.Wait(1);
        // At 1 s the card is not ready, so a drop where later drops succeed changes nothing.
        Host.Drag("Agent", 900, 600);
        Assert.Equal(10, manager.Capital);
        Assert.False(Shown("AgentAction"));
        Host.Wait(4.1f);
        // Capital gains 1 a second, so 15 at 5.1 s means this drop at (100, 100) spent nothing.
        Host.Drag("Agent", 100, 100);
        Assert.Equal(15, manager.Capital);
        Assert.False(Shown("AgentAction") || Shown("AgentIcon") || Shown("PhoneHighlight"));

        NormalDesicionCard card = Host.Find<NormalDesicionCard>("Agent");
        // The drag steps are done by hand to see the state between OnDrag and OnEndnDrag.
        card.OnBeginDrag(new PointerEventData { position = new Vector3(900, 600) });
        var pointer = new PointerEventData { position = new Vector3(950, 650) };
        card.OnDrag(pointer);
        Assert.True(Shown("PhoneHighlight"));
        Assert.Equal(5, card.curGameObject.transform.position.x, 3);
        card.OnEndnDrag(pointer);
        // From 15 to 10: the play cost 5.
        Assert.Equal(10, manager.Capital);
        Assert.True(Shown("AgentAction"));
        Host.Wait(0.1f);
        Assert.True(card.darkBg.activeSelf);

        // At a price of 100, the 15 gathered by then cannot pay, so the card stays dark and the
        // drop below spends nothing.
        card.useMoney = 100;
        Host.Wait(5);
        Assert.True(card.darkBg.activeSelf);
        Host.Drag("Agent", 900, 600);
        Assert.Equal(15, manager.Capital);
    }

    [Fact]
    public void AgentActionRaisesShareForItsTimeEachTimeItIsPlayed()
    {
        GameManager manager = Quiet();
        for (int played = 1; played <= 2; played++)
        {
            // Each round waits 5.1 s for the card; the action is half done at 2.5 s, gone by 5.1
            // s, and adds 12 to Share: 112, then 124.
            Host.Wait(5.1f);
            Host.Drag("Agent", 900, 600);
            Host.Wait(2.5f);
            Assert.InRange(Fill(Named("AgentAction").transform.Find("Bar").gameObject), 0.45f, 0.55f);
            Host.Wait(2.4f);
            Assert.True(Shown("AgentAction"));
            Host.Wait(0.2f);
            Assert.False(Shown("AgentAction"));
            Assert.Equal(100f + 12 * played, manager.Share);
        }
        manager.ChangeShareAction(-500);
        Assert.Equal(0, manager.Share);
    }

    [Fact]
    public void BribesDestroyTheirEventCardAndEveryOtherOneCallsTheFBI()
    {
        Quiet();
        Host.Find<NormalDesicionCard>("BribingMedia").waitTime = 0.5f;
        var log = new StringWriter();
        // Console output stays in this writer for the rest of the run, since nothing sets it back.
        System.Console.SetOut(log);
        Host.Wait(1);
        Host.Drag("BribingMedia", 900, 600);
        Assert.Contains("Warning: 没有找到 Tag 为 'Media' 的卡牌！", log.ToString());
        Assert.True(Shown("BribingMediaAction"));
        Assert.False(Shown("FBI"));
        Host.Wait(3);
        // This host's Instantiate always shows the copy, and setting its parent keeps its world
        // position, so a shown Media card sits under Slot1.
        GameObject media = Object.Instantiate(Named("Media"));
        media.transform.parent = Named("Slot1").transform;
        Host.Drag("BribingMedia", 900, 600);
        // Object's == treats a destroyed object as null, so this checks that the bribe destroyed
        // the copy.
        Assert.True(media == null);
        Assert.False(Shown("BribingMediaAction"));
        // Plays alternate: the first bribe brought no FBI and this second one does; after FBI is
        // hidden, the third does not and the fourth does.
        Assert.True(Shown("FBI"));
        Named("FBI").SetActive(false);
        Host.Wait(1);
        Host.Drag("BribingMedia", 900, 600);
        Assert.False(Shown("FBI"));
        Host.Wait(3);
        Host.Drag("BribingMedia", 900, 600);
        Assert.True(Shown("FBI"));
    }

    [Fact]
    public void LawyerEndsTheInvestigation()
    {
        Quiet();
        Named("FBI").SetActive(true);
        Host.Wait(5.1f);
        Host.Drag("Lawyer", 900, 600);
        Assert.False(Shown("FBI") || Shown("LawyerAction"));
    }

    [Fact]
    public void HushUpBringsTheCutWhichEndsInASellShort()
    {
        Quiet();
        Host.Wait(5.1f);
        Host.Drag("HushUp", 900, 600);
        Assert.False(Shown("Cut") || Shown("SecondInvestigate"));
        Host.Wait(5.1f);
        Host.Drag("HushUp", 900, 600);
        Assert.True(Shown("Cut") && Shown("SecondInvestigate"));
        Host.Wait(10.1f);
        Assert.False(Shown("Cut"));
        Assert.True(Shown("SellShort"));
    }

    [Fact]
    public void FBIInvestigationHidesTheBribesOnlyWhileItsCardIsShown()
    {
        Quiet();
        Named("FBI").SetActive(true);
        Host.Wait(0.1f);
        Assert.False(Shown("BribingMedia") || Shown("BribingRatingAgency"));

        // Reloading gives fresh objects; with the check pointed at SellShort, not yet shown, the
        // same FBI showing brings back a bribe hidden by hand.
        Quiet();
        Named("FBI").GetComponent<FBIInvestigate>().objectToCheck = Named("SellShort");
        Named("BribingMedia").SetActive(false);
        Named("FBI").SetActive(true);
        Host.Wait(0.1f);
        Assert.True(Shown("BribingMedia") && Shown("BribingRatingAgency"));
    }

    [Fact]
    public void SuicideShowsItsPanelAndLoadsTheSuicideScene()
    {
        Quiet().AgentandSuicide = 1;
        Host.Wait(1.1f);
        Host.Find<Suicide>().Suicidecausedie();
        Assert.True(Shown("SuicidecauseDie"));
        Host.Wait(2);
        Assert.Equal(4, Scene);
    }

    [Fact]
    public void TimelineFillsThenTheGameIsWon()
    {
        Quiet();
        Host.Find<TimeLine>().WholeTime = 4;
        Host.Wait(2);
        Assert.InRange(Fill(Named("Timeline")), 0.45f, 0.55f);
        Assert.False(Shown("TimeUsedupWIn"));
        Host.Wait(2.1f);
        Assert.True(Shown("TimeUsedupWIn"));
        Host.Wait(2.1f);
        Assert.Equal(5, Scene);
    }

    [Fact]
    public void PauseStopsGameTimeUntilResumeAndExitGoesToTheMenu()
    {
        GameManager manager = Quiet();
        StopTime stop = Host.Find<StopTime>();
        Host.Wait(1.1f);
        stop.PauseGame();
        float filled = Fill(Named("Timeline"));
        Host.Wait(3);
        Assert.Equal((11, filled), (manager.Capital, Fill(Named("Timeline"))));
        stop.ReturnGame();
        Host.Wait(1);
        Assert.Equal(12, manager.Capital);
        stop.PauseGame();
        stop.Exist();
        Assert.Equal(0, Scene);
        // Time.timeScale is static and outlives scene loads, so Capital reaching 11 after 1.1 s in
        // the new scene shows that leaving through the paused menu let time run again.
        Scenes.Load(2);
        Host.Wait(1.1f);
        Assert.Equal("11", CapitalText);
    }

    [Fact]
    public void EndSceneGoesBackToTheMenuAfterItsDelay()
    {
        Scenes.Load(3);
        // 198 frames keep scene 3; the menu loads between 9.9 s and 10.2 s, at the end of a frame.
        Host.Wait(9.9f);
        Assert.Equal(3, Scene);
        Host.Wait(0.3f);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void StockChartDrawsABarForEachChangeOfShare()
    {
        GameManager manager = Quiet();
        Host.Find<DrawStock>().maxObjects = 3;
        Host.Wait(1.1f);
        manager.ChangeShareEvent(4);
        Host.Wait(1);
        manager.ChangeShareAction(10);
        Host.Wait(2);
        List<GameObject> bars = OnScreen("RiseStock", "FallStock");
        // In creation order: a fall of 4 from the event, a rise of 10 from the action, then a rise
        // of height 0, each 2 further along x.
        Assert.Equal(new[] { "FallStock", "RiseStock", "RiseStock" }, bars.Select(bar => bar.name));
        Assert.Equal(new[] { 4f, 10f, 0f }, bars.Select(bar => bar.transform.localScale.y));
        Assert.Equal(new[] { -60f, -58f, -56f }, bars.Select(bar => bar.transform.position.x));
        Assert.Equal(19.4f, bars[0].transform.position.y, 3);
    }

    [Fact]
    public void HoverAndDropSoundsLastTheirClip()
    {
        Quiet();
        Host.Wait(0.1f);
        Host.Hover("Agent");
        Host.Drag("Agent", 100, 100);
        Assert.True(Shown("MouseHover") && Shown("DragFinished"));
        Host.Wait(0.5f);
        Assert.False(Shown("MouseHover") || Shown("DragFinished"));
    }

    [Fact]
    public void HandDriftsLeftAndBounces()
    {
        Quiet();
        Host.Wait(1);
        Vector3 hand = Named("OneHand").transform.position;
        Assert.InRange(hand.x, 59.9997f, 59.99985f);
        // Time.time counts every frame of the run, not only this scene's, so the expected height
        // is computed from it rather than from the 1 s waited.
        Assert.Equal(40 + Mathf.Sin(Time.time * 10) * 60, hand.y, 3);
    }
}
