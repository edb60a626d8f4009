/*
 * Stores a finished level's per-robot results in a binary save file under
 * Application.persistentDataPath. LevelScoreObject maps the scene name to a numeric level id. In
 * saveScoreData it loads the existing ScoreData, marks the level finished, and replaces the five
 * robot entries only when their sum is at least the stored sum. ScoreDataBinder limits which types
 * the formatter may rebuild from the file.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
public class LevelScoreObject
{
    private Dictionary<string, int> levelIdDict = new Dictionary<string, int>();
    private string levelName;
    private int levelId;
    private int[] robotsSurvived;
    public LevelScoreObject(string levelName, int[] robotsSurvived)
    {
        levelIdDict.Add("1_AllTogetherNow", 1);
        levelIdDict.Add("1_AllTogetherNow_SwitchesOnly", 1);
        levelIdDict.Add("2_CrossoverStory", 2);
        levelIdDict.Add("2_CrossoverStory_SwitchesOnly", 2);
        levelIdDict.Add("3_SwitchPalace", 3);
        levelIdDict.Add("4_ParallelComputing", 4);
        levelIdDict.Add("4_ParallelComputing_SwitchesOnly", 4);
        levelIdDict.Add("9_GravityFails", 9);
        levelIdDict.Add("13_NowYouSeeMe", 13);
        levelIdDict.Add("14_ShockworkOrange", 14);
        // levelName must be one of the keys above, or the dictionary indexer throws
        // KeyNotFoundException. Variants of a level share one id and so one save slot.
        levelId = levelIdDict[levelName];
        
        this.levelName = levelName;
        this.robotsSurvived = robotsSurvived;

       
    }


    public string getLevelName()
    {
        return levelName;
    }
    public int[] getRobotsSurvived()
    {
        return robotsSurvived;
    }


    public void saveScoreData()
    {
        // Ids must fit the 50 rows of ScoreData and there must be exactly five robot results;
        // otherwise nothing is written.
        if(levelId >= 0 && levelId < 50 && robotsSurvived.Length == 5)
        {
            Debug.Log("SavePath: " + Application.persistentDataPath);

            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new ScoreDataBinder();
            FileStream file;

            ScoreData scoreData = new ScoreData();

            if (File.Exists(Application.persistentDataPath + "/save.dat"))
            {
                file = File.Open(Application.persistentDataPath + "/save.dat", FileMode.Open);
                scoreData = (ScoreData)bf.Deserialize(file);
                file.Close();
            }
            file = File.Open(Application.persistentDataPath + "/save.dat", FileMode.OpenOrCreate);

            scoreData.finishedLevel[levelId] = true;
            // Ties also overwrite: a stored sum of 3 is replaced by a new result summing to 3,
            // while a new sum of 2 leaves it.
            if (robotsSurvived.Sum() >= scoreData.getScoreLevel(levelId))
            {
                for (int i = 0; i < robotsSurvived.Length; i++)
                {
                    scoreData.scoreLevelRobot[levelId, i] = robotsSurvived[i];
                }
            }

            bf.Serialize(file, scoreData);
            file.Close();

        }
    }
}
[Serializable()]
public class ScoreData
{
    /// <summary>
    /// Rows are level ids 0 to 49 and columns the five robots; each cell holds the status stored
    /// for that robot.
    /// </summary>
    public int[,] scoreLevelRobot;
    public bool[] finishedLevel;
    public bool isOpeningFinished;

    public ScoreData()
    {
        if (File.Exists(Application.persistentDataPath + "/save.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new ScoreDataBinder();
            FileStream file = File.Open(Application.persistentDataPath + "/save.dat", FileMode.Open);
            ScoreData scoreData = (ScoreData)bf.Deserialize(file);

            // Copies the two score arrays from the saved data, so a fresh instance reflects stored
            // progress.
            scoreLevelRobot = scoreData.scoreLevelRobot;
            finishedLevel = scoreData.finishedLevel;

            file.Close();
        }
        else
        {
            scoreLevelRobot = new int[50, 5];
            finishedLevel = new bool[50];
        }

    }
    public int getScoreLevel(int levelId)
    {
        int score = 0;
        // Sums one row, e.g. statuses {2,2,1,0,2} give 7.
        for (int i = 0; i < scoreLevelRobot.GetLength(1); i++)
        {
            score += scoreLevelRobot[levelId, i];
        }
        return score;
    }
}

// Only the types of the save file may be read back from it
public class ScoreDataBinder : SerializationBinder
{
    /// <summary>
    /// Called by BinaryFormatter for each type name in the stream; only ScoreData and its two array
    /// field types resolve, and anything else throws SerializationException and aborts the read.
    /// </summary>
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(ScoreData).FullName)
        {
            return typeof(ScoreData);
        }
        if (typeName == typeof(int[,]).FullName)
        {
            return typeof(int[,]);
        }
        if (typeName == typeof(bool[]).FullName)
        {
            return typeof(bool[]);
        }
        throw new SerializationException("Unexpected type in save file: " + typeName);
    }
}
