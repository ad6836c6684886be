/*
 * Static settings and tuning values shared across the game, read and written directly through the
 * static fields, plus small enums and a plain data class. The two lookup methods map a ShipType to
 * its impact or bottom-drag field, so runtime changes to those fields show up in later calls.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Constants
{
    public static string successText;

    public static string failText;

    public static string pauseText;

    public static bool bannerEnabled = true;

    public class CameraLockVO
    {
        public bool xlocked = false;

        public bool ylocked = false;

        public bool locked = false;

        public float x = 0;

        public float y = 0;
    }

    public enum ShipType
    {
        ballon, zeplin, hardZeplin
    }

    public static List<int> themeUnlockStarCounts = new List<int>() { 0, 60, 130 };

    public static int oyunSayisi = 0;

    public static string othersUrl = "market://search?q=pub:SolnoZo";

    public enum airAreaType { hot, cold };

    public enum thornActionType { WaitAndMove, Move };

    public static Vector3 ballonDefaultSize = new Vector3(1, 1, 1);

    public static Vector3 ballonDefaultCF = new Vector3(0, 2, 0);

    public static float ballonMaxSize = 1.2f;

    public static float ballonMinSize = 0.55f;

    public static bool HomeAds = true;

    /// <summary>
    /// Returns the impact field that matches the type, for example zeplin gives -2000; any value
    /// outside the three enum members falls through to 0.
    /// </summary>
    public static float getShipImpact(ShipType type)
    {
        if (type == ShipType.ballon)
        {
            return ballonImpact;
        }
        else if (type == ShipType.zeplin)
        {
            return zeplinImpact;
        }
        else if (type == ShipType.hardZeplin)
        {
            return hardZeplinImpact;
        }
        return 0;
    }

    /// <summary>
    /// Same mapping as getShipImpact, but for bottom drag: hardZeplin gives 14, and unmatched
    /// values give 0.
    /// </summary>
    public static float getShipDrag(ShipType type)
    {
        if (type == ShipType.ballon)
        {
            return ballonBottomDrag;
        }
        else if (type == ShipType.zeplin)
        {
            return zeplinBottomDrag;
        }
        else if (type == ShipType.hardZeplin)
        {
            return hardZeplinBottomDrag;
        }
        return 0;
    }

    public static float ballonMaxGravity = 20;

    public static float ballonMinGravity = -15;

    /// <summary>
    /// Static initializers run in textual order, so this reads ballonMaxSize after it is set to 1.2
    /// and yields (1.2, 1.2, 1.2). Placed above ballonMaxSize, it would be built from 0. Being a
    /// struct, it does not follow later changes to ballonMaxSize.
    /// </summary>
    public static Vector3 ballonMaxSizeVector = new Vector3(ballonMaxSize, ballonMaxSize, ballonMaxSize);

    public static Vector3 ballonMinSizeVector = new Vector3(ballonMinSize, ballonMinSize, ballonMinSize);

    public static float ballonImpact = -1000;


    public static float ballonBottomDrag = 4;


    public static float zeplinImpact = -2000;


    public static float zeplinBottomDrag = 2;


    public static float hardZeplinImpact = -1000;


    public static float hardZeplinBottomDrag = 14;

    public static bool ballonBottomRBDragChangePermit = true;
}
