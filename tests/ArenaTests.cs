using System.Linq;
using UnityEngine;
using Xunit;
using static Game;
using Object = UnityEngine.Object;

public class ArenaTests
{
    /// <summary>
    /// Looked up on every use, because each Open or arena reload destroys the old objects and
    /// builds new ones.
    /// </summary>
    static ExtendRopeScript Rope => Find<ExtendRopeScript>();
    static GameObject Boi => GameObject.Find("Boi");

    [Fact]
    public void CerradasScoreWithAGrowingBonus()
    {
        Open(Constants.SN_CANCHA);
        StartRound();
        Tap(Horns);
        // The first catch gives 10 points and raises the multiplier from 1 to 1.1.
        Assert.Equal(10, Current.playerScore);
        Assert.Equal(1.1f, Current.playerScoreMultiplyer);
        Run(0.6f);
        Assert.Equal("+1", Find<MultiplicadorScript>().label.text);
        Assert.Equal(Localization.instance.Get(Constants.MSG_CERRADA), Text("LacadaLabel"));

        // Kept to tell when the arena has been rebuilt: the wait ends only on a new button manager
        // whose start window is shown.
        CanchaButtonManager round1 = Windows;
        Assert.True(RunUntil(() => Windows != round1 && Shown(Windows.iniciarLacadaWindow)));
        StartRound();
        Tap(Horns);
        // The second catch adds 11, which is the 10 points times the 1.1 multiplier, for a total
        // of 21.
        Assert.Equal(21, Current.playerScore);
        Assert.Equal(2, Current.cerrada);
    }

    [Fact]
    public void TheNeckIsAJulgadaThatEndsTheBonus()
    {
        Open(Constants.SN_CANCHA);
        // The cerrada before the round gives 10 points; the neck then adds 10 more but puts the
        // multiplier back to 1.
        Current.Cerrada();
        StartRound();
        Tap(GameObject.Find("Pescoco").transform.position);
        Assert.Equal(1, Current.julgada);
        Assert.Equal(20, Current.playerScore);
        Assert.Equal(1f, Current.playerScoreMultiplyer);
        Run(0.1f);
        Assert.Equal("+0", Find<MultiplicadorScript>().label.text);
    }

    [Fact]
    public void AMissLosesTheRoundWhenTheBullCrossesTheLine()
    {
        Open(Constants.SN_CANCHA);
        StartRound();
        // The throw starts but misses; the round is lost only after the loose bull has reached z
        // 99 or more.
        Tap(Rope.transform.position + new Vector3(4, -2, 6));
        Assert.True(Rope.startThrow && Rope.miss);
        Assert.False(Cancha.boiLacado);
        Assert.True(RunUntil(() => Shown(Windows.gameOverSingleWindow)));
        Assert.True(Cancha.chegouNos100Metros);
        Assert.True(Boi.transform.position.z >= 99);
        Run(0.1f);
        Assert.Equal(Localization.instance.Get(Constants.MSG_GAME_OVER_1), Text("MensagemGameOver"));
    }

    [Fact]
    public void ReleasesInTheJoystickCornerOutOfRangeOrUnderAWindowThrowNothing()
    {
        Open(Constants.SN_CANCHA);
        // Before the round the start window is still shown, so this tap must not count.
        Tap(Horns);
        StartRound();
        Host.Release(new Vector3(20, 20, 0));
        Host.Frame(1 / 30f);
        // The bull is moved 30 units further away, out of range, before the last tap.
        Boi.transform.position += new Vector3(0, 0, 30);
        Tap(Horns);
        Assert.False(Rope.startThrow);
        Assert.Equal(0, Current.playerScore);
    }

    [Fact]
    public void TheRopeBreaksWhenTheRopedBullGetsTooFar()
    {
        Open(Constants.SN_CANCHA);
        StartRound();
        Tap(Horns);
        Run(0.5f);
        Assert.False(Current.lacoRompido);
        // The roped bull is moved 20 units further away, and the rope breaks within the next
        // frames.
        Boi.transform.position += new Vector3(0, 0, 20);
        Run(0.1f);
        Assert.True(Current.lacoRompido);
        Assert.True(Shown(Windows.gameOverSingleWindow));
        Assert.Equal(Localization.instance.Get(Constants.MSG_GAME_OVER_2), Text("MensagemGameOver"));
    }

    [Fact]
    public void TheFleeingBullTurnsHalfwayBetweenItsTwoHeadings()
    {
        Open(Constants.SN_CANCHA);
        StartRound();
        BullMovementScript bull = Find<BullMovementScript>();
        bull.turnSpeed = 30;
        // Rider 3 m to the side is close range: halfway from away-plus-waypoint to away. At 7 m it is
        // normal range: halfway from the waypoint to away-plus-waypoint.
        foreach (float side in new[] { 3f, 7f })
        {
            Boi.transform.position = new Vector3(0, 1, 54);
            bull.targetTransformRef.position = new Vector3(side, 1, 54);
            bull.waypointTransformRef.position = new Vector3(0, 1, 64);
            Vector3 away = new Vector3(-side, 0, 0), waypoint = new Vector3(0, 0, 10);
            Vector3 from = side < 5 ? away + waypoint : waypoint, to = side < 5 ? away : away + waypoint;
            Host.Frame(1 / 30f);
            Vector3 heading = Boi.transform.forward;
            // Precision 0 makes xUnit round both angles to whole degrees, so the heading must lie
            // halfway between the two headings to within about a degree.
            Assert.Equal(Vector3.Angle(from, to) / 2, Vector3.Angle(heading, from), 0);
            Assert.Equal(Vector3.Angle(from, to) / 2, Vector3.Angle(heading, to), 0);
        }
    }

    [Fact]
    public void TheHornsComeBackToTheScreenSizeAboveSeventyFive()
    {
        Open(Constants.SN_CANCHA);
        BoxCollider horns = (BoxCollider)Find<AspasScript>().collider;
        Current.playerScore = 80;
        Run(0.1f);
        // Read at score 80 for the later comparison, because the screen-sized width depends on the
        // screen.
        float screenSized = horns.size.x;
        Current.playerScore = 70;
        Run(0.1f);
        // Below 75 the horns take the fixed width 0.9.
        Assert.Equal(0.9, horns.size.x, 3);
        Current.playerScore = 80;
        Run(0.1f);
        Assert.Equal(screenSized, horns.size.x, 3);
    }

    /// <summary>
    /// Triggers whose distance is a multiple of 100, such as the start at 0, are left out.
    /// </summary>
    static int[] Markers(System.Func<DistanceTriggerScript, int> value) =>
        Object.FindObjectsOfType<DistanceTriggerScript>().Where(d => d.currentDistance % 100 != 0).Select(value).ToArray();

    [Fact]
    public void TheScorePicksTheMarkers()
    {
        Open(Constants.SN_CANCHA);
        Assert.Equal(new[] { 20, 50, 80 }, Markers(d => d.currentDistance));
        Assert.Equal(new[] { 50, 80, 100 }, Markers(d => d.nextDistance));
        Assert.Equal(20, GameObject.Find("00 inicio").GetComponent<DistanceTriggerScript>().nextDistance);

        // At score 45, the reloaded arena places its markers every 20 units from 10 to 90.
        Current.playerScore = 45;
        Windows.ReloadCancha();
        Run(0.1f);
        Assert.Equal(new[] { 10, 30, 50, 70, 90 }, Markers(d => d.currentDistance));
    }

    [Fact]
    public void AnyOfTheSixHornSetsCanShow()
    {
        Open(Constants.SN_CANCHA);
        // Each reload picks a horn set again; the 100-reload cap makes a set that never appears
        // fail the test instead of looping forever.
        for (int i = 0; i < 100 && Find<AspasScript>().name != "aspas_6"; i++)
        {
            Windows.ReloadCancha();
            Run(0.1f);
        }
        Assert.Equal("aspas_6", Find<AspasScript>().name);
    }

    [Fact]
    public void TheHudFollowsTheRound()
    {
        Open(Constants.SN_CANCHA);
        UIButton config = GameObject.Find("BotaoConfig").GetComponent<UIButton>();
        Assert.False(config.isEnabled);
        Assert.Equal(1.8, ((BoxCollider)Find<AspasScript>().collider).size.x, 3);
        StartRound();
        Assert.True(config.isEnabled);
        Assert.Equal("0 " + Localization.instance.Get("txtPt3"), Text("Cerradas"));
        Assert.Equal("Jogador 1", Text("Nome"));

        Color inRange = GameObject.Find("Circulo").renderer.material.color;
        // Moving the bull 30 units further takes it out of range, and the circle turns redder.
        Boi.transform.position += new Vector3(0, 0, 30);
        Run(1);
        Assert.True(GameObject.Find("Circulo").renderer.material.color.r > inRange.r);
    }
}
