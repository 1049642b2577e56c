// Does the game engine's part: hands the script its setup, calls Main() and prints the map log.
using System;
using System.IO;

RMScript script = Host.Setup(args);
script.Main();
foreach (string line in script.MapLog)
{
    Console.WriteLine(line);
}

public static class Host
{
    // name=value arguments: players=human,computer,spectator (one human by default), seed=N,
    // quest=FILE; any other name is a map variable such as mapSize=Large or playerLevel=27.
    public static RMScript Setup(string[] args)
    {
        RMScript script = new RMScript();
        foreach (string arg in args)
        {
            // Only the first '=' splits the argument, so "a=b=c" gives name "a" and value "b=c".
            // An argument with no '=' makes IndexOf return -1, and Substring(0, -1) then throws
            // ArgumentOutOfRangeException.
            int eq = arg.IndexOf('=');
            string name = arg.Substring(0, eq);
            string value = arg.Substring(eq + 1);
            if (name == "players")
            {
                foreach (string player in value.Split(','))
                {
                    // Parsing ignores case, so "Human" and "HUMAN" both match. An unknown name
                    // throws. Duplicates are kept, so players=human,human adds two players.
                    script.Players.Add(Enum.Parse<PlayerType>(player, true));
                }
            }
            else if (name == "seed")
            {
                // A value that is not an integer throws FormatException. If seed appears more than
                // once, the last one wins.
                script.Seed = int.Parse(value);
            }
            else if (name == "quest")
            {
                // Each non-blank line of the file becomes one external object. Lines that are
                // empty or whitespace only are skipped.
                foreach (string line in File.ReadAllLines(value))
                {
                    if (line.Trim() != "")
                    {
                        script.ExternalObjects.Add(ReadExternalObject(line));
                    }
                }
            }
            else
            {
                // Names are compared case-sensitively, so "Seed=5" falls through to here as a map
                // variable. A repeated name overwrites the earlier value.
                script.Variables[name] = value;
            }
        }
        // The default human is added only when no players argument added anyone.
        if (script.Players.Count == 0)
        {
            script.Players.Add(PlayerType.Human);
        }
        return script;
    }

    // type,name,data,area,team,count[,forceToCenter,questIndicator,rotationType,rotateOrientations]
    private static ExternalObject ReadExternalObject(string line)
    {
        // Fields are trimmed, so spaces around commas are allowed. Fewer than six fields throws
        // IndexOutOfRangeException. For example, "Unit,Guard,x,Quest_Area_A,1,3" gives Team 1 and
        // Count 3, with ForceToCenter false and RotationType ROTATE_NONE. An optional field that
        // is present but empty makes bool.Parse throw.
        string[] f = Array.ConvertAll(line.Split(','), field => field.Trim());
        return new ExternalObject
        {
            Type = f[0],
            Name = f[1],
            Data = f[2],
            Area = f[3],
            Team = int.Parse(f[4]),
            Count = int.Parse(f[5]),
            ForceToCenter = f.Length > 6 && bool.Parse(f[6]),
            UseQuestTargetIndicator = f.Length > 7 && bool.Parse(f[7]),
            RotationType = f.Length > 8 ? Enum.Parse<GroupingRotationType>(f[8], true) : GroupingRotationType.ROTATE_NONE,
            RotateUnitOrientations = f.Length > 9 && bool.Parse(f[9])
        };
    }
}
