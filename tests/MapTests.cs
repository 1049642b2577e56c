/*
 * Tests run RMScript end to end through Host.Setup and Main, then read what it did from the stub
 * map log. Run hands Host.Setup name=value arguments and a temporary quest file, and Setup alone
 * lets a test change the script before Main. The assertions match log lines by prefix or in full,
 * so they depend on the stub's line format: kind, name, action, settings, then classes and
 * constraints. Quest lines have the fields kind, name, type, area, team and count, then optional
 * flags.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class MapTests
{
    // Runs the script as the example host does: setup from name=value arguments, a quest file, Main().
    private static RMScript Run(string quest, params string[] args)
    {
        RMScript script = Setup(quest, args);
        script.Main();
        return script;
    }

    private static RMScript Setup(string quest, params string[] args)
    {
        // The file is deleted before Main runs, and the first test still expects its quest
        // objects, so Host.Setup must take in the quest content during setup.
        string file = Path.GetTempFileName();
        File.WriteAllText(file, quest);
        // The quest argument is added after the caller's arguments.
        RMScript script = Host.Setup(args.Append("quest=" + file).ToArray());
        File.Delete(file);
        return script;
    }

    private static string[] Lines(RMScript script, string start)
    {
        return script.MapLog.Where(line => line.StartsWith(start)).ToArray();
    }

    [Fact]
    public void Main_GeneratesMapWithPlayerAndQuestAreasAndQuestObjects()
    {
        // Each quest line gives kind, name, type or grouping, area, team and count, so the Tent
        // line becomes an object for player 1 placed twice in Quest_Area_B.
        RMScript map = Run("proto, Tent, Tent, Quest_Area_B, 1, 2\ngroup, Ruins, RuinsGroup, Quest_Area_D, 0, 1",
            "players=human,human", "mapSize=Small");

        Assert.Contains("Map size 236 x 236", map.MapLog);
        Assert.Contains("Area Player1 size 0.002-0.002 at player 1 player=1 classes=[player] constraints=[]", map.MapLog);
        Assert.Contains("Area Player2 size 0.002-0.002 at player 2 player=2 classes=[player] constraints=[]", map.MapLog);
        // "Area Quest_Area_" is 16 characters long, so Substring(16, 1) takes the area letter.
        // This checks that exactly the areas A to D are built, in that order.
        Assert.Equal(new[] { "A", "B", "C", "D" }, Lines(map, "Area Quest_Area_").Select(line => line.Substring(16, 1)));
        Assert.Contains("Object Tent [1 Tent] player=1 in Quest_Area_B count=2 classes=[questTargets] constraints=[]", map.MapLog);
        // A team of 0 comes out as player=0.
        Assert.Single(Lines(map, "Grouping Ruins [RuinsGroup] player=0 in Quest_Area_D count=1"));
    }

    [Theory]
    [InlineData("small", 236, 30)]
    [InlineData("LARGE", 368, 120)]
    [InlineData("Huge", 296, 60)]
    public void Main_MapSizeVariable_PicksSizeCaseInsensitivelyWithStandardForOtherValues(string mapSize, int meters, int forests)
    {
        RMScript map = Run("", "mapSize=" + mapSize);

        Assert.Contains("Map size " + meters + " x " + meters, map.MapLog);
        Assert.Equal(forests, Lines(map, "Area forest").Length);
    }

    [Fact]
    public void PlaceExternalObjects_PlacesAtCentreOrInAreaWithQuestSettings()
    {
        // The last four fields of the group line give force to centre, the quest indicator, the
        // rotation type and whether unit orientations rotate.
        RMScript map = Run("proto, Relic, Relic, Quest_Area_A, 0, 2, true, true\n"
            + "proto, Tent, Tent, Quest_Area_C, 1, 1, false, false\n"
            + "group, Ruins, RuinsGroup, Quest_Area_B, 0, 3, true, false, rotate_random, true");

        // Force to centre places the object at the area's centre rather than in it, and the
        // indicator flag adds the highlight effect setting.
        Assert.Contains("Object Relic [1 Relic] player=0 at centre of Quest_Area_A count=2 "
            + "indicator=Effects\\GamePlay\\Highlight\\Highlight.xml classes=[questTargets] constraints=[]", map.MapLog);
        // The Tent line has both flags false, so the prefix ends straight after count=1 with no
        // indicator setting.
        Assert.Single(Lines(map, "Object Tent [1 Tent] player=1 in Quest_Area_C count=1 classes=[questTargets]"));
        // The lower-case rotate_random in the quest line comes out as ROTATE_RANDOM.
        Assert.Contains("Grouping Ruins [RuinsGroup] player=0 at centre of Quest_Area_B count=3 offMapOK=True "
            + "rotation=ROTATE_RANDOM rotateOrientations=True classes=[questTargets] constraints=[]", map.MapLog);
    }

    [Fact]
    public void PlaceExternalObjects_SkipsUnknownAreaNegativeTeamEmptyDataAndZeroCount()
    {
        // Each of the first four lines breaks one rule: an area that is never built, a negative
        // team, empty data and a count of 0. Only Kept passes them all.
        RMScript map = Run("proto, Lost, Tent, Nowhere, 0, 1\n"
            + "proto, Enemy, Tent, Quest_Area_A, -1, 1\n"
            + "group, Empty, , Quest_Area_A, 0, 1\n"
            + "proto, None, Tent, Quest_Area_A, 0, 0\n"
            + "proto, Kept, Tent, Quest_Area_A, 0, 1");

        // Only one line in the whole log mentions Tent or a grouping, so a skipped entry logs
        // nothing at all.
        Assert.Single(map.MapLog, line => line.Contains("Tent") || line.Contains("Grouping"));
        Assert.Single(Lines(map, "Object Kept "));
    }

    [Fact]
    public void PlaceExternalObjects_RepeatedNameWithinType_Throws()
    {
        // The group and the first proto share the name Same without trouble. The throw comes from
        // the second proto named Same, because names must be unique only within a kind.
        Assert.Throws<ArgumentException>(() => Run("group, Same, Ruins, Quest_Area_A, 0, 1\n"
            + "proto, Same, Tent, Quest_Area_A, 0, 1\n"
            + "proto, Same, Tent, Quest_Area_B, 0, 1"));
    }

    [Fact]
    public void CreatePlayerAreas_SkipsSpectatorsAndComputersWithoutGapsAndCentresQuestObjects()
    {
        // The spectator and the computer get no area. Areas are numbered in order among the rest,
        // so Player2 belongs to player slot 4, and the quest object for team 4 goes there.
        RMScript map = Run("proto, Tent, Tent, Player2, 4, 1", "players=human,spectator,computer,human");

        Assert.Equal(new[] {
            "Area Player1 size 0.001-0.001 at player 1 player=1 classes=[player] constraints=[]",
            "Area Player2 size 0.001-0.001 at player 4 player=4 classes=[player] constraints=[]"
        }, Lines(map, "Area Player"));
        // This object's line has no centre flag, but an object in a player area is still placed at
        // the area's centre.
        Assert.Single(Lines(map, "Object Tent [1 Tent] player=4 at centre of Player2 count=1"));
    }

    [Fact]
    public void GetTerrain_PicksGreekInlandAndKeepsHostsOwnEntries()
    {
        // Setup without Main lets the test add its own entry to terrainList before Main runs.
        RMScript map = Setup("");
        TerrainData own = new TerrainData { Region = TerrainPickerRegionType.Greek, BaseMix = "own mix" };
        map.terrainList.Add("Own Terrain", own);
        map.Main();

        // Assert.Same shows that Main leaves an entry the host added as it is, rather than
        // replacing it.
        Assert.Same(own, map.terrainList["Own Terrain"]);
        Assert.Contains("Land mix greek_grass height 5", map.MapLog);
        Assert.All(Lines(map, "Area forest"), line => Assert.Contains(" forest=Greek Forest ", line));
        Assert.All(Lines(map, "Area small lake"), line => Assert.Contains(" water=Greek Lake ", line));
        // Among the predator objects, exactly one line has Wolf as its last item.
        Assert.Single(Lines(map, "Object predator ["), line => line.Contains(" Wolf]"));
        Assert.All(Lines(map, "Object dangerous "), line => Assert.StartsWith("Object dangerous [2 Boar]", line));
    }

    [Fact]
    public void GenericHuntingArea_PlacesOneHerdInEachOfItsAreas()
    {
        // Hunting areas only build in the stub, so every area gets its herd and the two counts
        // match.
        RMScript map = Run("", "mapSize=Standard");

        string[] areas = Lines(map, "Area Greek hunting area ");
        string[] herds = Lines(map, "Object herd ");
        Assert.Equal(15, areas.Length);
        Assert.All(areas, line => Assert.Contains("constraints=[quest target constraint, avoid forest,", line));
        Assert.Equal(15, herds.Length);
        // The herd size is drawn from 6 to 8 Deer, and each herd is placed once in its own area.
        Assert.All(herds, line => Assert.Matches(@"^Object herd \[[678] Deer\] player=0 in Greek hunting area count=1 ", line));
    }

    [Theory]
    [InlineData("small", 5)]
    [InlineData("Large", 20)]
    [InlineData("Huge", 10)]
    public void GenerateNuggets_CountFollowsMapSizeAndKeepsAwayFromPlayersQuestTargetsAndCliffs(string mapSize, int count)
    {
        RMScript map = Run("", "mapSize=" + mapSize);

        // Nuggets are named nugget0 upward in log order, each with the same three constraints and
        // no class.
        string[] nuggets = Lines(map, "Object nugget");
        Assert.Equal(count, nuggets.Length);
        for (int i = 0; i < count; i++)
        {
            Assert.Equal("Object nugget" + i + " [1 Nugget] player=0 at (0.5, 0.5) count=1 classes=[] "
                + "constraints=[nugget vs player, nugget vs quest target, nugget vs cliff]", nuggets[i]);
        }
    }

    [Theory]
    [InlineData("5", 0, "150", "0.18", "0.15")]
    [InlineData("33", 2, "225", "0.27", "0.27")]
    [InlineData("60", 4, "700", "0.7", "0.7")]
    [InlineData("none", 0, "150", "0.18", "0.15")]
    public void UtilsGT_SetsTierFromPlayerLevelWithinBoundsAndScalesNugget(string level, int tier, string hp, string melee, string ranged)
    {
        RMScript map = Run("", "playerLevel=" + level);

        // Assert.Equal checks the whole list of effects, so Main adds exactly these four. Fields
        // 0, 1 and 2 are the order of ModifyProtoUnitFields: hit points, melee damage and ranged
        // damage.
        Assert.Equal(new[] {
            "Effect Quest Var Set QVName=GT_PlayerTier Value=" + tier,
            "Effect Modify ProtoUnit PlayerID=0 ProtoUnit=Nugget Field=0 Delta=" + hp + " Relativity=Absolute",
            "Effect Modify ProtoUnit PlayerID=0 ProtoUnit=Nugget Field=1 Delta=" + melee + " Relativity=Absolute",
            "Effect Modify ProtoUnit PlayerID=0 ProtoUnit=Nugget Field=2 Delta=" + ranged + " Relativity=Absolute"
        }, Lines(map, "Effect "));
    }
}
