using UnityEngine;

public static class Phrases
{
    public static readonly string[] PHRASES = new string[]
    {
        "Generating next funny line...",
        "Entertaining you while you wait...",
        "Making you a cookie...",
        "Spinning the wheel of fortune...",
        "Spinning up the hamster...",
        "We're testing your patience...",
        "Loading humorous message...",
        "Warming up Large Hadron Collider..."
    };

    /// <summary>
    /// Unity's int Random.Range excludes the upper bound, so the index always falls within the
    /// array.
    /// </summary>
    public static string GetRandomPhrase()
    {
        int random = Random.Range(0, PHRASES.Length);
        return PHRASES[random];
    }
}
