/*
 * Runs the example level once, from registering its scene to the end of play, then prints what the
 * level's scripts left behind: the finish's counts, each robot's silhouette colour, the central
 * display and office monitor texts, the stored PlayerPrefs values and the level's row of a new
 * ScoreData.
 */
using System;
using UnityEngine;

// The program's start: does the engine's part for one level, plays it through the engine
// stand-in and prints what the scripts show.
ExampleLevel.Register();
Console.WriteLine("Build scenes: " + string.Join(", ", ExampleLevel.Scenes));
ExampleLevel.Start();
FinishScript finish = ExampleLevel.PlayToEnd();

Console.WriteLine("Level " + ExampleLevel.Name + ": " + finish.getScore() + " saved, " + finish.getDead() + " broken");
for (int i = 0; i < 2; i++)
{
    // Green and red silhouettes mean saved and broken; any other colour is printed as pending.
    Color color = GameObject.Find("Silhouette_" + ExampleLevel.Robots[i]).GetComponent<MeshRenderer>().material.color;
    Console.WriteLine("  " + ExampleLevel.Robots[i] + ": " + (color.Equals(Color.green) ? "saved" : color.Equals(Color.red) ? "broken" : "pending"));
}
DisplayInZentrale display = GameObject.Find("LevelScoreInZentrale").GetComponent<DisplayInZentrale>();
Console.WriteLine("Central display: " + Line(display.savedRobotsText.text) + " | " + Line(display.nextLevelText.text)
    + " | job: " + Line(display.statusText.text) + " | " + Line(GameObject.Find("DeadRobotsCounter").GetComponent<TextMesh>().text));
Console.WriteLine("Office monitor: " + Line(display.bildschirmMitteScript.overallProgress.text) + " | rating: " + Line(display.bildschirmMitteScript.robotStatus.text));
Console.WriteLine("Stored score (PlayerPrefs 1_1): " + PlayerPrefs.GetInt("1_1") + ", statuses Alice " + PlayerPrefs.GetInt("1_1AliceStatus") + ", Bob " + PlayerPrefs.GetInt("1_1BobStatus"));
ScoreData save = new ScoreData();
Console.WriteLine("save.dat level 1: " + string.Join(" ", save.scoreLevelRobot[1, 0], save.scoreLevelRobot[1, 1], save.scoreLevelRobot[1, 2], save.scoreLevelRobot[1, 3], save.scoreLevelRobot[1, 4])
    + " (1 broken, 2 saved), in " + Application.persistentDataPath);

// Turns multi-line display texts into one line for the console.
static string Line(string text) { return text.Replace("\n", " "); }
