/*
 * Holds static state for the whole run rather than for any instance: a list of deformations, a
 * level id, one passed flag per level and a started flag.
 */
using System.Collections.Generic;
using UnityEngine;


public class LevelInfo : MonoBehaviour
{

    /// <summary>
    /// Each entry records a position, a radius and a dig flag.
    /// </summary>
    public struct Deform
    {
        public Vector3 position;
        public float radius;
        public bool dig;
    }

    public static List<Deform> deforms = new List<Deform>();

    public static int level_id;

    public static bool level1Passed = false;

    public static bool level2Passed = false;

    public static bool level3Passed = false;

    public static bool level4Passed = false;

    public static bool level5Passed = false;

    public static bool level6Passed = false;

    public static bool level7Passed = false;

    public static bool level8Passed = false;

    public static bool level9Passed = false;

    public static bool level10Passed = false;

    public static bool started = false;
}
