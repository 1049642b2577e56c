/*
 * Holds the map-script state for this part of RandomMap and places scripted content into named
 * areas. PlaceExternalObjects walks every external object entry, looks up its parent area by name,
 * and places either a single prototype or a grouping there. It applies any per-area quest
 * constraints and centre-placement flags, and returns everything it created keyed by entry name.
 * CreatePlayerAreas builds one area per selected player and marks each for centre placement, so
 * these areas must exist before placement if entries name them.
 */
using System.Collections.Generic;

public partial class RMScript : RandomMap {

	//********************************************************************
	// Globals
	//rmsFile Globals
    bool isMapSkirmish = false;
	bool isTerrainPickerInitalized = false; // set to True after initializing from DLL UI so won't run twice
    TerrainData selectedData;   // Selected Terrain Data - Used for special pathing adjustment
	string region;
	string questMapSize;

	//tms Globals
	int m_NextNuggetIndex = 0;
	bool areNuggetsLegendary = false;
	bool m_TODStarted = false;

	//********************************************************************

	static Dictionary<string, int> dTechList = null;
	int m_TechStatusInactive = 0;

	//********************************************************************
	// Civ-specific strategy info
	//********************************************************************

	static string[] m_CivPrefixArray = null;
	static string[] m_CivNameArray = null;

	static Dictionary<string, int> m_COMMON_UNITS = null;
	static Dictionary<string, int>[] m_CUSTOM_UNITS = null;
	static List<FactoryTechInfo>[] m_MILITARY_FACTORIES = null;
	static List<UnitTechInfo>[] m_MILITARY_UNITS = null;
	static string[,] m_SKIRMISH_GUARD_UNITS = null;
	static string[] m_SKIRMISH_HIGH_RESOURCES_UNIT = null;
	static string[] m_CONVERTING_PRIEST_UNITS = null;
	static string[] m_CUSTOM_SURVIVAL_UNIT = null;
	static string[] m_CUSTOM_SIEGE_BUILDING = null;
	static string[] m_CUSTOM_SIEGE_UNIT = null;
	static List<Dictionary<string, int>> m_NODE_CAPTURE_UNITS = null;
	static string[] m_WALL_UNITS = null;

	static List<MiscTechInfo>[] m_MISC_TECH = null;

	static Dictionary<string, List<int>> dAdvisorList = null;

	static List<MilestoneTechInfo>[] m_MILESTONE_TECH = null;

	bool _gtInitComplete = false;
	bool _gtPreInitComplete = false;
	int  m_FailCount = 0;

	/* Constraint must NOT be applied (i.e. as passed as pConstraint param) - uses the global area constraints*/
	ExternalObjectSet PlaceExternalObjects(Class questTargetClass=null, float clusterDistance=0.0f) {
		ExternalObjectSet objSet = new ExternalObjectSet();
		objSet.ObjectList = new Dictionary<string, ObjectDef>();
		objSet.GroupingList = new Dictionary<string, Grouping>();
		for (int i = 0; i < cNumberExternalObjects; i++) {
			string parentArea = ExternObjGetArea(i);
			Area a = FindArea(parentArea);
			if (a != null) {
				int teamID = ExternObjGetTeam(i);
				if (teamID >= 0) {
					string protoName = ExternObjGetData(i);
					if (protoName != "") {
						List<Constraint> questTargetConstraints = null;
						// TryGetValue leaves the list null when the area has no constraints, which
						// the null checks below rely on.
						mQuestTargetConstraints.TryGetValue(parentArea, out questTargetConstraints);

						bool forceToCenter = ExternObjGetForceToCenter(i);
						// A true per-object flag wins; only a false one falls back to the
						// area-level setting, and a missing area entry leaves it false.
						if (forceToCenter == false) {
							mQuestTargetPlaceAtCenter.TryGetValue(parentArea, out forceToCenter);
						}

						string exobType = ExternObjGetType(i);
						string exobName = ExternObjGetName(i);
						if (exobType == "proto") {
							ObjectDef objectDef = new ObjectDef(exobName);
							// The definition is registered before the count check, so an entry
							// with count zero still appears in ObjectList but is never placed.
							objSet.ObjectList.Add(exobName, objectDef);
							int num = ExternObjGetCount(i);
							if (num > 0) {
								if (ExternObjGetUseQuestTargetIndicator(i)) {
									objectDef.SetQuestTargetIndicator("Effects\\GamePlay\\Highlight\\Highlight.xml");
								}

                                // If AddItem returns false, the definition stays in ObjectList
                                // with no class, constraints or placement.
                                if (objectDef.AddItem(protoName, 1, clusterDistance)) {
								    if (questTargetClass != null){
									    objectDef.AddToClass(questTargetClass);
								    }
								    if (questTargetConstraints != null) {
									    foreach (Constraint localConstraint in questTargetConstraints) {
										    objectDef.AddConstraint(localConstraint);
									    }
								    }
								    if (forceToCenter == true) {
									    objectDef.PlaceAtAreaLoc(teamID, a, num);
								    } else {
									    objectDef.PlaceInArea(teamID, a, num);
								    }
                                }
							}
						} else if (exobType == "group") {
							Grouping g = new Grouping(exobName, protoName);
							// Unlike prototype entries, groupings are allowed to be placed partly
							// off the map.
							g.SetGroupingPlaceOffMapOK(true);
							objSet.GroupingList.Add(exobName, g);
							int num = ExternObjGetCount(i);
							if (num > 0) {
								if (questTargetClass != null) {
									g.AddToClass(questTargetClass);
								}
								GroupingRotationType rotType = ExternObjGetGroupingRotationType(i);
								g.SetRotationType(rotType);
								bool rotOrient = ExternObjGetGroupingRotateUnitOrientations(i);
								g.SetRotateUnitOrientations(rotOrient);
								if (questTargetConstraints != null) {
								    foreach (Constraint localConstraint in questTargetConstraints) {
										    g.AddConstraint(localConstraint);
									    }
								}
								if (forceToCenter == true) {
									g.PlaceAtAreaLoc(teamID, a, num);
								} else {
									g.PlaceInArea(teamID, a, num);
								}
							}
						}
					}
				}
			}
		}
		return objSet;
	}

	void CreatePlayerAreas(Class playerAreaClass, int tiles, bool debug, bool ignoreAI) {
		// j numbers areas only among players that pass the filters. For example, with players 1–3
		// where player 2 is AI and ignoreAI is true, players 1 and 3 get Player1 and Player2.
		int j = 1;
		float playerTiles = AreaTilesToFraction(tiles);
		// Index 0 is never given an area.
		for (int i = 1; i < cNumberPlayers; i++) {
			if ((ignoreAI) && (IsPlayerHuman(i) == false)) {
				continue;
			}

			if (IsPlayerSpectator(i)) {
				continue;
			}
			
			Area a = new Area("Player"+j);
			j++;
			a.SetAsPlayersArea(i);
			a.SetSize(playerTiles, playerTiles);
			a.AddToClass(playerAreaClass);
			a.SetCoherence(1.0f);
			if (debug == true) {
				a.SetTerrainType("greek\\citytile01_df");
			}
			a.SetMinBlobs(1);
			a.SetMaxBlobs(1);
			a.SetToPlayerLoc(i);
			a.SetWarnFailure(false);
			a.SetQuest(true);
			a.Build();
			// j was already incremented, so j-1 rebuilds the same name used at construction.
			SetQuestTargetPlaceAtCenter("Player"+(j-1), true); // set so this targets can be developed in areas even when area overlaps resource locations
		}
	}

	/// <summary>
	/// Defaults ignoreAI to true, so only human players get areas.
	/// </summary>
	void CreatePlayerAreas(Class playerAreaClass, int tiles, bool debug) {
		CreatePlayerAreas(playerAreaClass, tiles, debug, true);
	}

	/// <summary>
	/// Defaults debug to false, so no marker terrain is painted.
	/// </summary>
	void CreatePlayerAreas(Class playerAreaClass, int tiles) {
		CreatePlayerAreas(playerAreaClass, tiles, false);
	}

	/// <summary>
	/// Return type of PlaceExternalObjects. It lets callers look up created definitions and
	/// groupings by entry name.
	/// </summary>
	private struct ExternalObjectSet {
		public Dictionary<string, ObjectDef> ObjectList;
		public Dictionary<string, Grouping> GroupingList;
	}
}
