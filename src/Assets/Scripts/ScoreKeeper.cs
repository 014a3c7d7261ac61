/*
 * Holds a score and a sublevel number on an object kept alive across scene loads, through plain
 * setters and getters.
 */
using UnityEngine;

public class ScoreKeeper : MonoBehaviour {

	int scoreToKeep;
    int subLevel;

    void OnEnable()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void SetSublevel (int num)
    {
        subLevel = num;
    }

    public int GetSublevel ()
    {
        return subLevel;
    }

    public void SetScore(int num)
    {
        scoreToKeep = num;

    }

    public int GetScore ()
    {
        return scoreToKeep;
    }

	
}
