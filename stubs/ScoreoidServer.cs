// Replacement for the Scoreoid leaderboard server: answers in-process the four calls the game
// makes, from the posted form, keeping players and scores in memory and answering in its XML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public class ScoreoidServer
{
    readonly HashSet<string> players = new HashSet<string>();
    readonly List<(string player, int score)> scores = new List<(string, int)>();

    static string Error(string message) => new XElement("error", message).ToString();
    static XElement Player(string name) => new XElement("player", new XAttribute("username", name));
    static XElement Scored(string name, int score) =>
        new XElement("player", new XAttribute("username", name), new XElement("score", new XAttribute("score", score)));

    public string Handle(string path, IDictionary<string, string> form)
    {
        string name = form.TryGetValue("username", out string u) ? u : "";
        switch (path)
        {
            case "/v1/createPlayer":
                if (!players.Add(name)) return Error("A player with that username already exists");
                return Player(name).ToString();
            case "/v1/createScore":
                if (!players.Contains(name)) return Error("Player not found");
                int score = int.Parse(form["score"]);
                scores.Add((name, score));
                return Scored(name, score).ToString();
            case "/v1/getPlayer":
                return players.Contains(name) ? Player(name).ToString() : Error("Player not found");
            case "/v1/getBestScores":
                int limit = form.TryGetValue("limit", out string l) ? int.Parse(l) : int.MaxValue;
                return new XElement("scores", scores.OrderByDescending(s => s.score).Take(limit)
                    .Select(s => Scored(s.player, s.score))).ToString();
            default:
                // An unknown path throws here, where a real web server would answer with a 404
                // response.
                throw new InvalidOperationException("404 Not Found: " + path);
        }
    }
}
