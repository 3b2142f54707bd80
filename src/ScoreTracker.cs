/*
 * Keeps a running total of points per player name and plays the score sounds as one-shots through
 * the AudioSource on the same object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps each player's score and plays the score sounds; a null clip plays the tracker's default.
/// </summary>
public class ScoreTracker : MonoBehaviour
{
    public AudioClip pointClip;
    public AudioClip pointClip2;
    public AudioClip noPointClip;
    public AudioClip badScoreClip;

    private Dictionary<string, int> scores = new Dictionary<string, int>();

    public void AddScore(int score, string player)
    {
        // GetScore gives 0 for a player not yet seen, so a first AddScore of 3 stores 3.
        scores[player] = GetScore(player) + score;
    }

    public int GetScore(string player)
    {
        return scores.ContainsKey(player) ? scores[player] : 0;
    }

    public void PlayScoreAudio(AudioClip clip, AudioClip clip2)
    {
        Play(clip != null ? clip : pointClip);
        Play(clip2 != null ? clip2 : pointClip2);
    }

    public void PlayNoPointsAudio(AudioClip clip)
    {
        Play(clip != null ? clip : noPointClip);
    }

    public void PlayBadScoreAudio()
    {
        Play(badScoreClip);
    }

    private void Play(AudioClip clip)
    {
        // Needs an AudioSource on this object; without one GetComponent gives null and this line
        // throws.
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
