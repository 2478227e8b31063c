/// <summary>
/// Achievement keys in three numbered groups with gaps between them: MaxScore keys are 0–7,
/// AllMeteors keys 10–13 and AllSpaceShips keys 20–23.
/// </summary>
public enum AchievementKey
{
    MaxScore50 = 0,
    MaxScore100 = 1,
    MaxScore150 = 2,
    MaxScore200 = 3,
    MaxScore250 = 4,
    MaxScore300 = 5,
    MaxScore350 = 6,
    MaxScore400 = 7,
    AllMeteors500 = 10,
    AllMeteors1000 = 11,
    AllMeteors5000 = 12,
    AllMeteors10000 = 13,
    AllSpaceShips10 = 20,
    AllSpaceShips20  = 21,
    AllSpaceShips100 = 22,
    AllSpaceShips200 = 23
}
