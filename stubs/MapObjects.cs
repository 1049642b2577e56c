// Stand-in for the game engine's areas, object definitions, groupings, classes and constraints. The
// engine is not rebuilt: building or placing one writes a line to its map's log, and always succeeds.
using System.Collections.Generic;

public enum ElevationType { ELEVATION_RM }
public enum GroupingRotationType { ROTATE_NONE, ROTATE_RANDOM }
public enum ModifyProtoUnitFields { HIT_POINTS, MELEE_DAMAGE, RANGED_DAMAGE }

public class Class
{
    public static readonly Class All = new Class("all");
    internal readonly string Name;

    public Class(string name) { Name = name; }
}

public class Constraint
{
    internal readonly string Name;

    protected Constraint(string name) { Name = name; }

    public void SetBufferDistance(float distance) { }
}

public class ClassDistanceConstraint : Constraint
{
    public ClassDistanceConstraint(string name, Class avoid, float distance) : base(name) { }
}

public class TypeDistanceConstraint : Constraint
{
    public TypeDistanceConstraint(string name, string type, float distance) : base(name) { }
}

public class TerrainDistanceConstraint : Constraint
{
    public TerrainDistanceConstraint(string name, string terrain, bool passable, float distance) : base(name) { }
}

public class TerrainMaxDistanceConstraint : Constraint
{
    public TerrainMaxDistanceConstraint(string name, string terrain, bool passable, float distance) : base(name) { }
}

public abstract class MapItem
{
    internal readonly string Name;
    internal readonly RandomMap Map = RandomMap.Current;
    private readonly string m_Kind;
    private readonly List<string> m_Settings = new List<string>();
    private readonly List<string> m_Classes = new List<string>();
    private readonly List<string> m_Constraints = new List<string>();

    protected MapItem(string kind, string name)
    {
        m_Kind = kind;
        Name = name;
    }

    public void AddToClass(Class c) { m_Classes.Add(c.Name); }
    public void AddConstraint(Constraint c) { m_Constraints.Add(c.Name); }

    protected static string At(float x, float z) { return "at (" + RandomMap.Num(x) + ", " + RandomMap.Num(z) + ")"; }

    protected void Set(string key, object value) { m_Settings.Add(key + "=" + value); }

    protected void Log(string what)
    {
        string settings = m_Settings.Count > 0 ? " " + string.Join(" ", m_Settings) : "";
        Map.Log(m_Kind + " " + Name + " " + what + settings
            + " classes=[" + string.Join(", ", m_Classes) + "] constraints=[" + string.Join(", ", m_Constraints) + "]");
    }
}

public class Area : MapItem
{
    private float m_MinSize, m_MaxSize;
    private string m_Place = "anywhere";

    public Area(string name) : base("Area", name) { }

    public void SetSize(float min, float max)
    {
        m_MinSize = min;
        m_MaxSize = max;
    }

    public void SetLocation(float x, float z) { m_Place = At(x, z); }
    public void SetToPlayerLoc(int player) { m_Place = "at player " + player; }
    public void SetAsPlayersArea(int player) { Set("player", player); }
    public void SetTerrainType(string terrain) { Set("terrain", terrain); }
    public void SetForestType(string forest) { Set("forest", forest); }
    public void SetWaterType(string water) { Set("water", water); }
    public void SetCoherence(float coherence) { }
    public void SetMinBlobs(int blobs) { }
    public void SetMaxBlobs(int blobs) { }
    public void SetWarnFailure(bool warn) { }
    public void SetQuest(bool quest) { }
    public void SetBaseHeight(float height) { }
    public void SetSmoothDistance(int distance) { }
    public void SetForestDensity(float density) { }
    public void SetForestClumpiness(float clumpiness) { }
    public void SetForestUnderbrush(float underbrush) { }

    public bool Build()
    {
        Map.AddArea(this);
        Log("size " + RandomMap.Num(m_MinSize) + "-" + RandomMap.Num(m_MaxSize) + " " + m_Place);
        return true;
    }
}

public abstract class Placement : MapItem
{
    protected readonly List<string> Items = new List<string>();

    protected Placement(string kind, string name) : base(kind, name) { }

    protected void Place(int player, string place, int count)
    {
        Log("[" + string.Join(", ", Items) + "] player=" + player + " " + place + " count=" + count);
    }

    public void PlaceInArea(int player, Area area, int count) { Place(player, "in " + area.Name, count); }
    public void PlaceAtAreaLoc(int player, Area area, int count) { Place(player, "at centre of " + area.Name, count); }
}

public class ObjectDef : Placement
{
    public ObjectDef(string name) : base("Object", name) { }

    // False for an empty proto name or a count below 1.
    public bool AddItem(string proto, int count, float clusterDistance)
    {
        if (string.IsNullOrEmpty(proto) || count < 1)
        {
            return false;
        }
        Items.Add(count + " " + proto);
        return true;
    }

    public void SetQuestTargetIndicator(string effect) { Set("indicator", effect); }
    public void SetMinDistance(float distance) { }
    public void SetMaxDistance(float distance) { }

    public void PlaceAtLoc(int player, float x, float z, int count)
    {
        Place(player, At(x, z), count);
    }
}

public class Grouping : Placement
{
    public Grouping(string name, string groupingName) : base("Grouping", name)
    {
        Items.Add(groupingName);
    }

    public void SetGroupingPlaceOffMapOK(bool ok) { Set("offMapOK", ok); }
    public void SetRotationType(GroupingRotationType type) { Set("rotation", type); }
    public void SetRotateUnitOrientations(bool rotate) { Set("rotateOrientations", rotate); }
}
