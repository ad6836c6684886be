/*
 * Holds two theme-unlock entry points whose bodies do nothing when called.
 */
using UnityEngine;

public static class LevelController {

    public static void UnlockNextTheme () {
    }

    public static void UnlockTheme () {
    }

}
