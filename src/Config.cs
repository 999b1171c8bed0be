/*
 * Shared tunables read as static fields: tile name prefixes with their counts, the potion key and
 * heal amount, popup duration and a shuriken damage multiplier. margenErrorGolpe is added to the
 * stopping distance in the enemy and boss reach checks.
 */
using UnityEngine;


public static class Config
{
    public static string tileFloorNameBase = "tileFloor";
    public static string tileEnemyNameBase = "tileEnemies";
    public static string tileNameBase = "tile";
    public static string tileSpecialBoss = "tileBOSS";
    public static string tileSpecialHab = "tileHAB";
    public static string tileSpecialItem = "tileITEM";

    public static int tileFloorCount = 3;
    public static int tileEnemyCount = 8;
    public static int tileCount = 16;

    public static KeyCode keyPotion = KeyCode.Q;
    public static float vidaPocion = 50.0f;

    //Utilizado para evitar que se peguen golpes con alcance != 0 a distancias muy grandes ;)
    public static float margenErrorGolpe = 0.2f;
    
    public static float secondsInfoPopup = 5.0f;
    public static float shurikenPlayerDamageMultiplier = 1.0f;
}
