// Stands in for the server's custom code for the developer tools: NumbersService "createMatrix"
// (MatrixGenerator; no session) makes a board for a round (Number "0", "1", "2") with the
// challenges' generator (Board.Generate, ChallengeActions.cs) and adds it to the server's stock
// of boards of that round. Plugged in by writing into GameServer.Actions when the module loads.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace Server
{
    public partial class ServerState
    {
        /// <summary>Boards made by createMatrix, by round (its Number).</summary>
        public Dictionary<string, List<Board>> Matrices = new Dictionary<string, List<Board>>();
    }

    public static partial class GameServer
    {
#pragma warning disable CA2255 // a module initializer is the hook GameServer.cs leaves ("before the call")
        [ModuleInitializer]
        internal static void AddDevActions()
        {
            Actions["NumbersService/createMatrix"] = req =>
            {
                int round = int.Parse(Str(req, "Number"));
                List<Board> stock;
                if (!State.Matrices.TryGetValue(round.ToString(), out stock))
                    State.Matrices[round.ToString()] = stock = new List<Board>();
                stock.Add(Board.Generate(rnd, round));
                return new JObject { ["Number"] = round, ["Matrices"] = stock.Count };
            };
        }
    }
}
