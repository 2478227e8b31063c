namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching
{
    public enum TeachingPosition
    {
        None,
        Correct,
        Incorrect,
        CriticalCorrect,
        CriticalIncorrect
    }
}
