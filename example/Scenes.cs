// The host's part: builds the scenes' objects inactive, wires them as the scenes do, then activates them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static (TeamSelection selection, MatchPreview preview) Menu()
    {
        // A root is built inactive, so no script on it or its children wakes until it is activated
        // after all the wiring below.
        var selection = Add<TeamSelection>(null, "Menu");

        // Shown when a game mode is chosen
        var preview = Add<MatchPreview>(selection, "MatchPreview");
        // Add makes a child active, so the preview is switched off here and stays asleep when the
        // menu root is activated.
        preview.gameObject.SetActive(false);
        // Each handler gets a one-listener event; Training and any other mode both call
        // RandomOpponent.
        preview.onChampionship = Event(selection.ChangeFormForChampionship);
        preview.onTraining = Event(selection.RandomOpponent);
        preview.onOtherGameMode = Event(selection.RandomOpponent);

        selection.gameObject.SetActive(true);
        return (selection, preview);
    }

    public static ChampionshipTable ChampionshipScreen()
    {
        var championship = Add<Championship>(null, "Championship");
        var root = championship.gameObject;
        var table = root.AddComponent<ChampionshipTable>();
        table.championship = championship;
        // AddComponent does not fill fields, so PlayersTeam's Text, Image, Sprite and Material
        // fields are filled here by hand.
        Fill(root.AddComponent<PlayersTeam>());

        var matches = Add<Transform>(root, "Matches");
        table.selectGroup = Add<Text>(matches, "SelectGroup", "SELECT").gameObject;
        var match = Add<PlayersMatch>(matches, "PlayersMatch");
        table.playersNextMatch = match.gameObject;
        // Both listeners are added before the root is activated, so the onStageChanged raised when
        // Championship starts already reaches DisplayMatch.
        championship.onStageChanged.AddListener(match.DisplayMatch);
        championship.onPlayersMatchChanged.AddListener(match.DisplayMatch);

        table.group = Add<Transform>(root, "Group").gameObject;
        var rows = Add<Transform>(table.group, "Table");
        table.teamsInGroup = new TeamInGroup[4];
        for (int i = 0; i < 4; i++)
        {
            table.teamsInGroup[i] = Add<TeamInGroup>(rows, "Row");
        }
        table.groupPlayButton = Add<Text>(table.group, "PlayButton", "PLAY").gameObject;
        table.groupNextMatchButton = Add<Text>(table.group, "NextMatchButton", "NEXT MATCH").gameObject;

        var stages = new TeamInPlayoff[4][];
        table.playoffs = new GameObject[4];
        for (int s = 0; s < 4; s++)
        {
            table.playoffs[s] = Add<Transform>(root, "Playoff" + (s + 1)).gameObject;
            // Each stage panel starts hidden; its team slots are active themselves but inactive in
            // the hierarchy, so activating the root skips them.
            table.playoffs[s].SetActive(false);
            // 16 >> s gives 16, 8, 4 and 2 slots for stages 1 to 4.
            stages[s] = Enumerable.Range(0, 16 >> s).Select(i => Add<TeamInPlayoff>(table.playoffs[s], "Team")).ToArray();
        }
        table.teamsInPlayoff1 = stages[0];
        table.teamsInPlayoff2 = stages[1];
        table.teamsInPlayoff3 = stages[2];
        table.teamsInPlayoffFinal = stages[3];

        string[] places = { "CHAMPION", "2ND", "3RD", "OUT" };
        table.results = Array.ConvertAll(places, p => Add<Text>(root, "Result", p).gameObject);

        root.SetActive(true);
        return table;
    }

    public static (MissionManager missions, TimeBonusText timeBonus, EnergyCounter energy) Match()
    {
        var missions = Add<MissionManager>(null, "Match");
        Add<MissionTargetText>(missions, "MissionTarget");
        Add<GoalsCounter>(missions, "Goals");
        Add<ScoresCounter>(missions, "Scores");
        Add<TargetsCounter>(missions, "Targets");
        Add<TimeCounter>(missions, "Time");
        var timeBonus = Add<TimeBonusText>(missions, "TimeBonus");
        var energy = Add<EnergyCounter>(missions, "Energy");
        missions.gameObject.SetActive(true);
        return (missions, timeBonus, energy);
    }

    public static StatisticsTable Statistics()
    {
        // The column prefab
        var column = Add<TeamStatistics>(null, "Column").gameObject;
        // A clone copies activeSelf, and Instantiate starts a clone's scripts only when the clone
        // is active, so the prefab is activated; this also runs the prefab's own scripts.
        column.SetActive(true);
        var statistics = Add<StatisticsTable>(null, "Statistics");
        statistics.teamColumn = column;
        statistics.teamColumnParent = Add<Transform>(statistics, "Columns");
        statistics.gameObject.SetActive(true);
        return statistics;
    }

    public static UnityAds Shop()
    {
        var ads = Add<UnityAds>(null, "Shop");
        // Added while the root is still inactive, so both components start together when it is
        // activated.
        ads.gameObject.AddComponent<UnityIAP>();
        ads.gameObject.SetActive(true);
        return ads;
    }

    // A line for each active object with children: the texts and sprite names of the active ones
    public static void Print(GameObject gameObject, string indent = "")
    {
        // An inactive object is skipped together with its whole subtree.
        if (!gameObject.activeSelf) return;
        var shown = new List<string>();
        foreach (Transform child in gameObject.transform)
        {
            // Text takes precedence over an Image's sprite name; a child with neither gives null
            // and is left out, e.g. a child PlayButton with text PLAY shows as PlayButton=PLAY.
            string text = child.GetComponent<Text>()?.text ?? child.GetComponent<Image>()?.sprite?.name;
            if (child.gameObject.activeSelf && !string.IsNullOrEmpty(text))
            {
                shown.Add(child.name + "=" + text);
            }
        }
        // Objects without children print no line of their own; they appear only in their parent's
        // line.
        if (gameObject.transform.Cast<Transform>().Any())
        {
            Console.WriteLine(indent + gameObject.name + ": " + string.Join("  ", shown));
        }
        foreach (Transform child in gameObject.transform)
        {
            // Each level is indented by two more spaces.
            Print(child.gameObject, indent + "  ");
        }
    }

    // A new object under the parent (a root is built inactive) with the component, filled
    private static T Add<T>(UnityEngine.Object parent, string name, string text = null) where T : Component
    {
        var gameObject = new GameObject(name);
        // The parent may be a GameObject, any of its components, or null for a root.
        var parentObject = parent as GameObject ?? (parent as Component)?.gameObject;
        gameObject.transform.SetParent(parentObject?.transform, false);
        // A root starts inactive and a child follows its parent; since the builders add only under
        // inactive roots, Fill below runs before any Awake, OnEnable or Start.
        gameObject.SetActive(parentObject != null);
        // Every GameObject already carries its Transform, so that one is returned instead of a
        // second being attached.
        var component = typeof(T) == typeof(Transform) ? gameObject.transform as T : gameObject.AddComponent<T>();
        // A text may only be given when T is Text; for any other type the cast gives null.
        if (text != null)
        {
            (component as Text).text = text;
        }
        Fill(component);
        return component;
    }

    // Text and Image fields get children of their names; sprites and materials blank art
    private static void Fill(Component component)
    {
        foreach (var field in component.GetType().GetFields())
        {
            if (field.FieldType == typeof(Sprite) || field.FieldType == typeof(Material))
            {
                // A blank asset named after its field, e.g. a Sprite field flag gets a sprite
                // named flag.
                var asset = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
                asset.name = field.Name;
                field.SetValue(component, asset);
            }
            else if (field.FieldType == typeof(Text) || field.FieldType == typeof(Image))
            {
                var child = new GameObject(field.Name);
                child.transform.SetParent(component.transform, false);
                // The child is active but sits under a root that is still inactive, so its Text or
                // Image is not woken yet.
                field.SetValue(component, child.AddComponent(field.FieldType));
            }
        }
    }

    private static UnityEvent Event(UnityAction call)
    {
        var e = new UnityEvent();
        e.AddListener(call);
        return e;
    }
}
