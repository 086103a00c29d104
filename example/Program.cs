// Starts the screens in turn, as the engine would, and prints what each shows.
// Arguments: the player's match results, win or lose (win where none is left).
using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// Activating the screen runs Championship.Start, which draws the teams because none are drawn yet,
/// so the loop begins at the first group round.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Console.WriteLine("== Menu");
        var menu = Scenes.Menu();
        Scenes.Print(menu.selection.gameObject);
        menu.selection.NextTeam();
        Scenes.Print(menu.selection.gameObject);

        Console.WriteLine("== Championship");
        var table = Scenes.ChampionshipScreen();
        Scenes.Print(table.gameObject);
        int match = 0;
        // NextMatch after the final moves the stage to 5 and ends the loop; with every match won
        // the player plays 7 times: three group rounds, then four play-off rounds.
        while (Championship.currentStage <= 4)
        {
            // A null opponent means the player's team is not in the current pairs, that is, out,
            // so later rounds are only advanced, and NextMatch plays them at random.
            if (Championship.opponentTeam != null)
            {
                if (match == 0)
                {
                    MissionManager.gameMode = GameMode.Championship;
                    menu.preview.gameObject.SetActive(true);
                    Console.WriteLine("Kits: " + menu.selection.tShirt.mainTexture.name + " - " + menu.selection.opponentTShirt.mainTexture.name);
                }
                var result = match < args.Length && args[match] == "lose" ? MatchResult.Lose : MatchResult.Win;
                match++;
                Console.WriteLine("-- Player's match: " + result);
                // Plays the whole round with the player's result, so the NextMatch that follows
                // only advances.
                table.championship.SetPlayersMatchResult(result);
                Scenes.Print(table.gameObject);
            }
            Console.WriteLine("-- Next match");
            table.championship.NextMatch();
            Scenes.Print(table.gameObject);
        }

        Console.WriteLine("== Match");
        var screen = Scenes.Match();
        MissionManager.gameMode = GameMode.Training;
        screen.missions.StartMission(new Mission { targets = 3 });
        GameManager.Goals = 2;
        GameManager.Scores = 150;
        GameManager.Time = 42.37f;
        screen.timeBonus.OnTimeBonus(5f);
        Energy.Value = 3;
        Scenes.Print(screen.missions.gameObject);
        // Waits the bonus's duration plus 300 ms so that the second print shows the screen after
        // the bonus has run out.
        Thread.Sleep((int)(screen.timeBonus.duration * 1000) + 300);
        Energy.Value = int.MaxValue;
        Scenes.Print(screen.missions.gameObject);

        Console.WriteLine("== Statistics");
        var statistics = Scenes.Statistics();
        Scenes.Print(statistics.gameObject);
        statistics.gameObject.SetActive(false);

        Console.WriteLine("== Shop");
        var ads = Scenes.Shop();
        UnityIAP.onPurchaseEnd.AddListener(() => Console.WriteLine("Purchase ended, in progress: " + UnityIAP.m_PurchaseInProgress));
        UnityIAP.BuyProduct("unlimited_energy");
        ads.ShowRewarded(() => Console.WriteLine("Rewarded ad: reward given"),
            () => Console.WriteLine("Rewarded ad: no reward"));
    }
}
