// Regions of the terrain picker's data; each has its animals in RMScript.animalList.
public enum TerrainPickerRegionType
{
    Greek
}

// One terrain set of the picker: its region, land mix, forest and water.
public class TerrainData
{
    public TerrainPickerRegionType Region;
    public string BaseMix;
    public string ForestType;
    public string WaterType;
}

// A region's animals and how many predators and dangerous animals it suggests.
public class AnimalCollective
{
    public string HuntableType;
    public string PredatorType;
    public string DangerousType;
    public int SuggestedPredatorNum;
    public int SuggestedDangerousTypeNum;
}

// One herd: MainArea takes the caller's constraints, Place() builds it and puts the herd in it.
public class GenericHuntingArea
{
    public Area MainArea;
    private string m_HuntableType;
    private int m_Count;

    public GenericHuntingArea(string region, string huntableType, int count)
    {
        MainArea = new Area(region + " hunting area");
        MainArea.SetSize(0.005f, 0.01f);
        MainArea.SetWarnFailure(false);
        m_HuntableType = huntableType;
        m_Count = count;
    }

    public void Place()
    {
        if (MainArea.Build())
        {
            ObjectDef herd = new ObjectDef("herd");
            herd.AddItem(m_HuntableType, m_Count, 4f);
            herd.PlaceInArea(0, MainArea, 1);
        }
    }
}

// Element types of the script's strategy info tables, which nothing reads.
public class FactoryTechInfo
{
}

public class UnitTechInfo
{
}

public class MiscTechInfo
{
}

public class MilestoneTechInfo
{
}
