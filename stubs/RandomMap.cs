// Stand-in for the game engine, which is not rebuilt. It holds what the engine hands a random map
// script (map variables, players, the quest's external objects, a seed), does the plain arithmetic,
// keeps built areas by name and writes one line to its map log for each thing that shapes the map.
using System;
using System.Collections.Generic;
using System.Globalization;

public enum PlayerType { Human, Computer, Spectator }

public class ExternalObject
{
    public string Type, Name, Data, Area;
    public int Team, Count;
    public bool ForceToCenter, UseQuestTargetIndicator, RotateUnitOrientations;
    public GroupingRotationType RotationType;
}

public abstract class RandomMap
{
    // Areas, objects and groupings the script creates belong to the map last created on their thread.
    [ThreadStatic] private static RandomMap t_Current;
    internal static RandomMap Current { get { return t_Current; } }

    public readonly Dictionary<string, string> Variables = new Dictionary<string, string>();
    // Players 1 to N; player 0 is nature.
    public readonly List<PlayerType> Players = new List<PlayerType>();
    public readonly List<ExternalObject> ExternalObjects = new List<ExternalObject>();
    public readonly List<string> MapLog = new List<string>();
    public int Seed = 0;

    private Random m_Random;
    private float m_SizeX = 1f, m_SizeZ = 1f;
    private readonly Dictionary<string, Area> m_Areas = new Dictionary<string, Area>();
    private int m_EffectLine = -1;

    protected RandomMap()
    {
        t_Current = this;
    }

    public abstract void Main();

    internal static string Num(float value)
    {
        return value.ToString("0.###", CultureInfo.InvariantCulture);
    }

    internal void Log(string line)
    {
        MapLog.Add(line);
    }

    internal void AddArea(Area area)
    {
        m_Areas[area.Name] = area;
    }

    public void SetStatusText(string text, float progress) { }

    public string VariableGet(string name, string defaultValue)
    {
        string value;
        return Variables.TryGetValue(name, out value) ? value : defaultValue;
    }

    public void Info(string text) { Log("Info " + text); }

    public void SetMapSize(int x, int z)
    {
        m_SizeX = x;
        m_SizeZ = z;
        Log("Map size " + x + " x " + z);
    }

    public void SetMapElevationParameters(ElevationType type, float frequency, int octaves, float persistence, float variation)
    {
        Log("Elevation " + type + " " + Num(frequency) + " " + octaves + " " + Num(persistence) + " " + Num(variation));
    }

    public void InitializeAsLandWithMix(string mix, float height, int cliffType) { Log("Land mix " + mix + " height " + Num(height)); }
    public void SetMapType(string type) { Log("Map type " + type); }
    public void SetPlacementTeam(int team) { Log("Placement team " + team); }
    public void SetPlacementSection(float from, float to) { Log("Placement section " + Num(from) + "-" + Num(to)); }

    public void PlacePlayersCircular(float radiusX, float radiusZ, float angle)
    {
        Log("Players " + Players.Count + " on circle " + Num(radiusX) + " x " + Num(radiusZ));
    }

    public float AreaTilesToFraction(int tiles) { return tiles / (m_SizeX * m_SizeZ); }
    public float XFractionToMeters(float fraction) { return fraction * m_SizeX; }

    // Inclusive of both ends.
    public int RandInt(int min, int max)
    {
        if (m_Random == null)
        {
            m_Random = new Random(Seed);
        }
        return m_Random.Next(min, max + 1);
    }

    public int cNumberPlayers { get { return Players.Count + 1; } }
    // A spectator is a person too, only not playing.
    public bool IsPlayerHuman(int player) { return player > 0 && Players[player - 1] != PlayerType.Computer; }
    public bool IsPlayerSpectator(int player) { return player > 0 && Players[player - 1] == PlayerType.Spectator; }

    public int cNumberExternalObjects { get { return ExternalObjects.Count; } }
    public string ExternObjGetArea(int i) { return ExternalObjects[i].Area; }
    public int ExternObjGetTeam(int i) { return ExternalObjects[i].Team; }
    public string ExternObjGetData(int i) { return ExternalObjects[i].Data; }
    public bool ExternObjGetForceToCenter(int i) { return ExternalObjects[i].ForceToCenter; }
    public string ExternObjGetType(int i) { return ExternalObjects[i].Type; }
    public string ExternObjGetName(int i) { return ExternalObjects[i].Name; }
    public int ExternObjGetCount(int i) { return ExternalObjects[i].Count; }
    public bool ExternObjGetUseQuestTargetIndicator(int i) { return ExternalObjects[i].UseQuestTargetIndicator; }
    public GroupingRotationType ExternObjGetGroupingRotationType(int i) { return ExternalObjects[i].RotationType; }
    public bool ExternObjGetGroupingRotateUnitOrientations(int i) { return ExternalObjects[i].RotateUnitOrientations; }

    // Null for a name never built.
    public Area FindArea(string name)
    {
        Area area;
        m_Areas.TryGetValue(name, out area);
        return area;
    }

    // An effect is one log line; each parameter set after it is added to that line in order.
    public void AddTriggerEffect(string name)
    {
        Log("Effect " + name);
        m_EffectLine = MapLog.Count - 1;
    }

    public void SetTriggerEffectParam(string name, string value, bool modify) { MapLog[m_EffectLine] += " " + name + "=" + value; }
    public void SetTriggerEffectParamInt(string name, int value, bool modify) { SetTriggerEffectParam(name, value.ToString(), modify); }
    public void SetTriggerEffectParamFloat(string name, float value, bool modify) { SetTriggerEffectParam(name, Num(value), modify); }
    public void SetTriggerEffectParamArmy(string name, int player, int army, bool modify) { SetTriggerEffectParam(name, player + ":" + army, modify); }
    public void SetTriggerEffectParamUnit(string name, int unitID, bool modify) { SetTriggerEffectParam(name, "unit " + unitID, modify); }
}
