/*
 * Runs a championship whose state is static and shared by every Championship component: a random
 * draw into groups of four, three group rounds, then play-off stages 1 to 4. SetPlayersMatchResult
 * plays the whole current round with the player's result. NextMatch then moves to the next round
 * or stage, first playing the round at random if nothing was recorded. GetPairs lists the current
 * pairs, and after each change GetOpponent picks the player's rival from them.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Linq;

public enum MatchResult { None, Win, Lose }

public class Championship : MonoBehaviour
{
    // 8 groups of 4 teams, then stages 1-4: 1/8, 1/4, 1/2 and the final
    private const int groupSize = 4;
    private const int finalStage = 4;
    // Group rounds in pairs: each team meets the three others
    private static readonly int[][] groupRounds = { new[] { 0, 1, 2, 3 }, new[] { 0, 2, 1, 3 }, new[] { 0, 3, 1, 2 } };

    public UnityEvent onStageChanged = new UnityEvent();
    public UnityEvent onPlayersMatchChanged = new UnityEvent();
    public UnityEvent onRestart = new UnityEvent();

    public static Team playersTeam;
    public static Team opponentTeam;
    public static int currentStage;
    public static int lastPlayersMatchStage;
    public static MatchResult lastPlayersMatch;

    // Teams in the order of the draw, group by group
    private static List<Team> teams;
    // Teams of each play-off stage, in pairs
    private static readonly List<List<Team>> playoff = new List<List<Team>>();
    /// <summary>
    /// Index into groupRounds, 0 to 2; it is read only at stage 0.
    /// </summary>
    private static int round;
    /// <summary>
    /// Marks the current round as already counted, so NextMatch does not play it a second time.
    /// </summary>
    private static bool roundPlayed;

    private void Start()
    {
        // The state is static, so a rebuilt screen keeps the running championship; it restarts
        // only when nothing is drawn yet or after the final (stage 5).
        if (teams == null || currentStage > finalStage)
        {
            Restart();
        }
        else
        {
            onStageChanged.Invoke();
        }
    }

    public void Restart()
    {
        playersTeam = TeamSelection.currentTeam;

        // Draw
        teams = new List<Team>();
        foreach (var t in Resources.LoadAll<Team>("Teams"))
        {
            // Inserting at a random index up to Count shuffles the teams; the end is included
            // because Unity's int Range excludes its top.
            teams.Insert(Random.Range(0, teams.Count + 1), t);
        }
        for (int i = 0; i < teams.Count; i++)
        {
            teams[i].teamGroup = i / groupSize;
            teams[i].games = teams[i].win = teams[i].lose = teams[i].scores = 0;
        }

        playoff.Clear();
        currentStage = round = lastPlayersMatchStage = 0;
        roundPlayed = false;
        lastPlayersMatch = MatchResult.None;
        opponentTeam = GetOpponent();

        onRestart.Invoke();
        onStageChanged.Invoke();
    }

    public List<Team> GetStage()
    {
        if (currentStage == 0)
        {
            // Each group in table order: scores, then draw order
            var table = new List<Team>();
            for (int i = 0; i < teams.Count; i += groupSize)
            {
                // The sort is stable: scores 3, 6, 0, 3 order as 6, the two 3s in draw order, then
                // 0.
                table.AddRange(teams.GetRange(i, groupSize).OrderByDescending(t => t.scores));
            }
            return table;
        }
        if (currentStage < finalStage)
        {
            return new List<Team>(playoff[currentStage - 1]);
        }
        // Finalists, the winner first once played, then the losing semi-finalists
        var ranking = playoff[finalStage - 1].OrderByDescending(t => t.win).ToList();
        ranking.AddRange(playoff[finalStage - 2].Except(ranking));
        return ranking;
    }

    public void SetPlayersMatchResult(MatchResult result)
    {
        PlayRound(result);
        lastPlayersMatch = result;
        lastPlayersMatchStage = currentStage;
        onPlayersMatchChanged.Invoke();
    }

    public void NextMatch()
    {
        // When no player's result came in, for example because the player is out, the round is
        // played now with random winners.
        if (!roundPlayed)
        {
            PlayRound(MatchResult.None);
        }
        roundPlayed = false;
        lastPlayersMatch = MatchResult.None;

        if (currentStage == 0 && round < groupRounds.Length - 1)
        {
            round++;
        }
        else
        {
            // Group winners against runners-up of the neighbouring group (A1-B2, B1-A2), later the pairs' winners
            var next = new List<Team>();
            if (currentStage == 0)
            {
                var table = GetStage();
                for (int i = 0; i < table.Count; i += 2 * groupSize)
                {
                    // E.g. for i = 8 (groups C and D) the places taken are 8, 13, 12, 9, so C1
                    // meets D2 and D1 meets C2.
                    next.AddRange(new[] { table[i], table[i + groupSize + 1], table[i + groupSize], table[i + 1] });
                }
            }
            else
            {
                var pairs = GetPairs();
                for (int i = 0; i < pairs.Count; i += 2)
                {
                    // Wins were reset on entering the stage and one round was played, so exactly
                    // one team of each pair has a win.
                    next.Add(pairs[i].win > pairs[i + 1].win ? pairs[i] : pairs[i + 1]);
                }
            }

            currentStage++;
            // Past the final only the champion is left; it is not stored, and the player's
            // statistics are counted instead.
            if (currentStage <= finalStage)
            {
                foreach (var t in next)
                {
                    t.games = t.win = t.lose = 0;
                }
                playoff.Add(next);
            }
            else
            {
                CountStatistics();
            }
        }

        opponentTeam = GetOpponent();
        onStageChanged.Invoke();
    }

    private void CountStatistics()
    {
        // Runs once the stage is past the final, so GetStage gives the champion, the runner-up,
        // then the two losing semi-finalists; a player out earlier gets -1, and only the
        // championship count goes up.
        int place = GetStage().IndexOf(playersTeam);
        playersTeam.TotalChampionships++;
        if (place == 0)
        {
            playersTeam.Total1stPlaces++;
        }
        else if (place == 1)
        {
            playersTeam.Total2ndPlaces++;
        }
        else if (place > 1)
        {
            playersTeam.Total3rdPlaces++;
        }
    }

    // Teams of the current round in pairs (0-1, 2-3, ...)
    private static List<Team> GetPairs()
    {
        if (currentStage > 0)
        {
            return currentStage <= finalStage ? playoff[currentStage - 1] : new List<Team>();
        }
        var pairs = new List<Team>();
        for (int i = 0; i < teams.Count; i++)
        {
            // E.g. round 1 orders a group starting at 0 as teams 0, 2, 1, 3, pairing 0 with 2 and
            // 1 with 3.
            pairs.Add(teams[i - i % groupSize + groupRounds[round][i % groupSize]]);
        }
        return pairs;
    }

    private static Team GetOpponent()
    {
        var pairs = GetPairs();
        int i = pairs.IndexOf(playersTeam);
        // i ^ 1 flips the lowest bit and gives the other member of the pair: 4 gives 5, and 5
        // gives 4.
        return i == -1 ? null : pairs[i ^ 1];
    }

    // Player's match with the given result, every other match with a random winner
    private static void PlayRound(MatchResult result)
    {
        var pairs = GetPairs();
        for (int i = 0; i < pairs.Count; i += 2)
        {
            bool firstWins = Random.Range(0, 2) == 0;
            if (result != MatchResult.None && (pairs[i] == playersTeam || pairs[i + 1] == playersTeam))
            {
                // The first team wins when the player is first and won, or second and lost; e.g.
                // the player second with Win gives false, so the second team, the player, wins.
                firstWins = (pairs[i] == playersTeam) == (result == MatchResult.Win);
            }
            Team winner = firstWins ? pairs[i] : pairs[i + 1];
            Team loser = firstWins ? pairs[i + 1] : pairs[i];
            winner.games++;
            winner.win++;
            winner.scores += 3;
            loser.games++;
            loser.lose++;
        }
        roundPlayed = true;
    }
}
