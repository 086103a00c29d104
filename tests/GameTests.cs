/*
 * Drives the game's scenes through the engine stubs with xUnit and checks what their components
 * show: team selection, the championship table and bracket, match previews, mission counters,
 * statistics, purchases and rewarded ads. The game keeps its state in statics such as PlayerPrefs,
 * Championship, GameManager and MissionManager.gameMode, so several tests begin by clearing
 * PlayerPrefs or restarting the championship. Each test builds a screen through a Scenes method,
 * acts through the components it returns and reads their texts, sprites and active flags.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Clears saved prefs and opens the menu before the championship screen, then Restart puts the
    /// tournament back at the player's first group match whatever earlier tests left in the
    /// statics.
    /// </summary>
    private static ChampionshipTable NewChampionship()
    {
        PlayerPrefs.DeleteAll();
        Scenes.Menu();
        var table = Scenes.ChampionshipScreen();
        table.championship.Restart();
        return table;
    }

    /// <summary>
    /// Returns the T component of each direct child, in child order, so tests can index counters
    /// and columns by position.
    /// </summary>
    private static T[] Children<T>(Component parent)
    {
        return parent.transform.Cast<Transform>().Select(c => c.GetComponent<T>()).ToArray();
    }

    [Fact]
    public void TeamSelectionWrapsAndIsSaved()
    {
        // Cleared so the selection starts on the first team rather than a saved one.
        PlayerPrefs.DeleteAll();
        // The selection is expected to list all 32 teams in the order of their upper-cased names,
        // showing the name and "index/32".
        var names = Resources.LoadAll<Team>("Teams").Select(t => t.teamName.ToUpper()).ToList();
        names.Sort();
        var selection = Scenes.Menu().selection;
        Assert.Equal(names[0] + "1/32", selection.teamName.text + selection.teamNumber.text);
        // From the first team PrevTeam wraps to the last, and two NextTeam calls then wrap to the
        // first and on to the second.
        selection.PrevTeam();
        Assert.Equal(names[31] + "32/32", selection.teamName.text + selection.teamNumber.text);
        selection.NextTeam();
        selection.NextTeam();
        Assert.Equal(names[1], selection.teamName.text);
        Assert.Same(TeamSelection.currentTeam.tShirt, selection.tShirt.mainTexture);
        // A freshly opened menu restores the saved second team; an empty saved value falls back to
        // the first.
        Assert.Equal("2/32", Scenes.Menu().selection.teamNumber.text);
        PlayerPrefs.SetString("PlayerTeam", "");
        Assert.Equal("1/32", Scenes.Menu().selection.teamNumber.text);
    }

    [Fact]
    public void ChampionshipScreenShowsPlayersGroup()
    {
        var table = NewChampionship();
        // The stage lists the groups four teams at a time, so group 2 occupies indices 8 to 11.
        var group = table.championship.GetStage().GetRange(Championship.playersTeam.teamGroup * 4, 4);
        Assert.Equal(group.Select(t => t.teamName.ToUpper()), table.teamsInGroup.Select(r => r.teamName.text));
        Assert.True(table.groupPlayButton.activeSelf);

        table.championship.SetPlayersMatchResult(MatchResult.Win);
        Assert.True(table.groupNextMatchButton.activeSelf);
        Assert.False(table.groupPlayButton.activeSelf);
        var row = table.teamsInGroup.Single(r => r.teamName.text == Championship.playersTeam.teamName.ToUpper());
        // Games, wins, losses and points joined: one game, one win, no loss, three points.
        Assert.Equal("1103", row.games.text + row.win.text + row.lose.text + row.scores.text);
        Assert.Equal(Color.blue, row.teamName.color);
    }

    [Fact]
    public void GroupWinnersMeetNeighbouringRunnersUp()
    {
        var championship = NewChampionship().championship;
        // Three wins with no NextMatch after the last, so the stage is still the group stage when
        // checked.
        for (int i = 0; i < 3; i++)
        {
            championship.SetPlayersMatchResult(MatchResult.Win);
            if (i < 2) championship.NextMatch();
        }
        var groups = championship.GetStage();
        // Each group must be ordered by falling points: i runs over 1 to 31 except multiples of 4,
        // so i = 5 compares teams 4 and 5 while the pair 3 and 4, which lies across a group
        // border, is skipped.
        Assert.All(Enumerable.Range(1, 31).Where(i => i % 4 > 0), i => Assert.True(groups[i - 1].scores >= groups[i].scores));

        championship.NextMatch();
        // For each pair of groups, winner of the first meets runner-up of the second (0 and 5) and
        // winner of the second meets runner-up of the first (4 and 1); for g = 1 that gives 8, 13,
        // 12, 9, and every team starts with no games.
        var expected = Enumerable.Range(0, 4).SelectMany(g => new[] { 0, 5, 4, 1 }.Select(i => groups[g * 8 + i]));
        Assert.Equal(expected, championship.GetStage());
        Assert.All(expected, t => Assert.Equal(0, t.games));
    }

    // The player loses the match of that number (3: the 1/8 final, 6: the final, 7: none)
    [Theory]
    [InlineData(3, 3)]
    [InlineData(5, 2)]
    [InlineData(6, 1)]
    [InlineData(7, 0)]
    public void PlayedToTheEndShowsPlayersPlace(int lostMatch, int place)
    {
        // Matches count from 0: three group games, then 3 to 6 up to the final; losing the
        // semi-final (5) gives third place, losing the final (6) second, and 7 is never reached,
        // so the player wins.
        var table = NewChampionship();
        int match = 0;
        // After the player is knocked out there is no opponent, yet NextMatch keeps advancing
        // stages, and the group selector must show exactly then.
        while (Championship.currentStage <= 4)
        {
            if (Championship.opponentTeam != null)
            {
                table.championship.SetPlayersMatchResult(match++ == lostMatch ? MatchResult.Lose : MatchResult.Win);
            }
            table.championship.NextMatch();
            Assert.Equal(Championship.opponentTeam == null, table.selectGroup.activeSelf);
        }
        // The player plays up to and including the lost match, at most seven.
        Assert.Equal(Math.Min(lostMatch + 1, 7), match);
        Assert.True(table.results[place].activeSelf);
        var team = Championship.playersTeam;
        // Every case counts one championship played; for place 1 the totals are 1, 0, 1, 0.
        Assert.Equal(new[] { 1, place == 0 ? 1 : 0, place == 1 ? 1 : 0, place == 2 ? 1 : 0 },
            new[] { team.TotalChampionships, team.Total1stPlaces, team.Total2ndPlaces, team.Total3rdPlaces });
    }

    [Fact]
    public void PlayersMatchShowsResultsInverted()
    {
        var table = NewChampionship();
        var match = table.playersNextMatch.GetComponent<PlayersMatch>();
        Assert.False(match.playersResult.gameObject.activeSelf);
        // A loss shows the lose sprite for the player and the win sprite for the opponent.
        table.championship.SetPlayersMatchResult(MatchResult.Lose);
        Assert.Same(match.lose, match.playersResult.sprite);
        Assert.Same(match.win, match.opponentResult.sprite);
        var playersTeam = table.GetComponent<PlayersTeam>();
        // The team name here keeps its case, unlike the upper-cased table rows.
        Assert.Equal(Championship.playersTeam.teamName, playersTeam.teamName.text);
        Assert.Same(Championship.playersTeam.flag, playersTeam.flag.sprite);
    }

    [Fact]
    public void MatchPreviewDressesTheTeams()
    {
        NewChampionship();
        foreach (var mode in new[] { GameMode.Championship, GameMode.Training, GameMode.Missions })
        {
            MissionManager.gameMode = mode;
            var menu = Scenes.Menu();
            menu.preview.gameObject.SetActive(true);
            var opponent = menu.selection.opponentTShirt.mainTexture;
            Assert.NotNull(opponent);
            // Only in championship mode must the preview show the scheduled opponent's shirt.
            Assert.True(mode != GameMode.Championship || opponent == Championship.opponentTeam.tShirt);
            // Opponents are random, so fifty picks are tried, and none may wear the player's
            // shorts.
            for (int i = 0; i < 50; i++)
            {
                menu.selection.RandomOpponent();
                Assert.NotSame(Championship.playersTeam.shorts, menu.selection.opponentShorts.mainTexture);
            }
        }
    }

    [Theory]
    [InlineData(GameMode.Training, 5, true, 0, 0, "SCORE EXACTLY 5 POINTS")]
    [InlineData(GameMode.Training, 0, false, 2, 0, "SCORE 2 GOALS")]
    [InlineData(GameMode.Training, 0, false, 0, 1, "HIT TARGET 1 TIME")]
    [InlineData(GameMode.Missions, 0, false, 0, 3, "HIT EVERY TARGET")]
    [InlineData(GameMode.Missions, 0, false, 0, 0, "SCORE AS MANY POINTS AS YOU CAN")]
    public void MissionTargetTextTellsTheTarget(GameMode mode, int scores, bool exactly, int goals, int targets, string text)
    {
        // The target text follows the mission: exact points, goals, target hits, every target in
        // missions mode, or no target at all.
        MissionManager.gameMode = mode;
        var missions = Scenes.Match().missions;
        var target = Children<MissionTargetText>(missions)[0];
        Assert.False(target.gameObject.activeSelf);
        missions.StartMission(new Mission { scores = scores, scoresEqualsOnly = exactly, goals = goals, targets = targets });
        Assert.Equal(text, target.GetComponent<Text>().text);
    }

    [Fact]
    public void MatchCountersShowTheGame()
    {
        var screen = Scenes.Match();
        var texts = Children<Text>(screen.missions);
        GameManager.Goals = 3;
        GameManager.Scores = 20;
        // Scores is set twice: the score counter shows 40 and the next counter 2, while the time
        // keeps one decimal.
        GameManager.Scores = 40;
        GameManager.Time = 12.345f;
        Assert.Equal(new[] { "3", "40", "2", "12.3" }, texts.Skip(1).Take(4).Select(t => t.text));
        // Starting a mission resets that third counter to 0.
        screen.missions.StartMission(new Mission());
        Assert.Equal("0", texts[3].text);

        screen.timeBonus.OnTimeBonus(5f);
        Assert.Equal("+5 sec", texts[5].text);
        // Waits the bonus duration plus half a second for the bonus text to clear.
        Thread.Sleep((int)(screen.timeBonus.duration * 1000) + 500);
        Assert.Equal(string.Empty, texts[5].text);

        Energy.Value = 2;
        Assert.Equal("2", screen.energy.text.text);
        Assert.InRange(screen.energy.progress.fillAmount, 0.01f, 0.99f);
        // Int.MaxValue is shown as the infinity sign with a full bar.
        Energy.Value = int.MaxValue;
        Assert.Equal("\u221E", screen.energy.text.text);
        Assert.Equal(1f, screen.energy.progress.fillAmount);
    }

    [Fact]
    public void StatisticsSumTheTeamsAndListTheTop()
    {
        PlayerPrefs.DeleteAll();
        var teams = Resources.LoadAll<Team>("Teams");
        // Chained assignment gives teams 5 and 2 one championship each.
        teams[5].TotalChampionships = teams[2].TotalChampionships = 1;
        teams[5].TotalGoals = 4;
        teams[2].Total3rdPlaces = 1;
        teams[9].TotalChampionships = 2;
        var statistics = Scenes.Statistics();
        var columns = Children<TeamStatistics>(statistics.teamColumnParent);
        // Only teams with some total get a column after ALL, team 9 with two championships first.
        Assert.Equal(new[] { "ALL", teams[9].shortName, teams[2].shortName, teams[5].shortName }, columns.Select(c => c.shortName.text));
        // ALL sums the teams: 1 + 1 + 2 = 4 championships, zero second places shown as "-", and 4
        // goals.
        Assert.Equal("4-4", columns[0].totalChampionships.text + columns[0].total2ndPlaces.text + columns[0].totalGoals.text);

        statistics.gameObject.SetActive(false);
        // Deactivating the statistics screen removes its team columns.
        Assert.Empty(statistics.teamColumnParent);
    }

    [Fact]
    public void PurchaseEndsUnpaidUnlessPaid()
    {
        Scenes.Shop();
        Assert.Equal(Resources.LoadAll<ShopItem>("IAP").Select(i => i.id), UnityIAP.GetProducts().Select(p => p.definition.id));
        int ended = 0;
        UnityIAP.onPurchaseEnd.AddListener(() => ended++);
        var log = new System.IO.StringWriter();
        // Captures the log, since the stub Debug writes to the console.
        Console.SetOut(log);
        // Product 0 is energy_pack; unpaid, it fails but still fires the end event and clears the
        // in-progress flag.
        UnityIAP.BuyProduct(0);
        Assert.False(UnityIAP.m_PurchaseInProgress);
        UnityPurchasing.payForTests = true;
        UnityIAP.BuyProduct("unlimited_energy");
        // Reset so later purchases go unpaid again; both purchases fired the end event, hence 2.
        UnityPurchasing.payForTests = false;
        Assert.Equal(2, ended);
        // (.|\n)* spans lines, so the failure must be logged before the success.
        Assert.Matches("Purchase failed: energy_pack(.|\\n)*Purchase OK: unlimited_energy", log.ToString());
    }

    [Fact]
    public void RewardedAdCallsBack()
    {
        var ads = Scenes.Shop();
        string called = null;
        ads.ShowRewarded(() => called = "success", () => called = "fail");
        Assert.Equal("success", called);
        // A skipped ad calls the fail callback; Finished is put back for later tests.
        Advertisement.result = ShowResult.Skipped;
        ads.ShowRewarded(() => called = "success", () => called = "fail");
        Advertisement.result = ShowResult.Finished;
        Assert.Equal("fail", called);
    }
}
