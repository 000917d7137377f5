/*
 * Static formation tables: the p arrays hold positions on the negative-y half and the c arrays on
 * the positive-y half, with each c entry mostly mirroring its p counterpart across y = 0. Every
 * array has ten entries, so index i can address the same slot in each formation. The two
 * goalkeeper points sit at y = ±16.3.
 */
using UnityEngine;

public static class TeamPos
{
    public static Vector2 pGoalkeeper = new Vector2(0, -16.3f);
    public static Vector2 cGoalkeeper = new Vector2(0, 16.3f);

    /// <summary>
    /// Ten positions for the p side, with index 0 at (-0.6, 0) near the centre in both this and the
    /// c table.
    /// </summary>
    public static Vector2[] pSantra =
    {
        new Vector2(-0.6f,0), new Vector2(0.326f, -0.31f), new Vector2(0, -4.43f),
        new Vector2(0, -13.23f), new Vector2(-7.72f, -11.35f),
        new Vector2(7.72f, -11.35f), new Vector2(7.72f, -2.07f),
        new Vector2(-7.72f, -2.07f), new Vector2(-5.26f, -7.59f),
        new Vector2(5.26f, -7.59f)
    };

    public static Vector2[] cSantra =
    {
        new Vector2(-0.6f,0), new Vector2(0.4f, 0.35f), new Vector2(0,4.43f),
        new Vector2(0,13.23f),new Vector2(-7.72f,11.35f),new Vector2(7.72f,11.35f),
        new Vector2(7.72f,2.07f),new Vector2(-7.72f,2.07f),new Vector2(-5.26f,7.59f),new Vector2(5.26f,7.59f)
    };

    /// <summary>
    /// Ten defending positions, all on the p half.
    /// </summary>
    public static Vector2[] pSantraDefend =
    {
        new Vector2(0, -3.63f), new Vector2(0, -13.23f),
        new Vector2(-7.72f, -11.35f), new Vector2(7.72f, -11.35f),
        new Vector2(-7.72f, -2.07f), new Vector2(7.72f, -2.07f),
        new Vector2(5.26f, -7.59f), new Vector2(-5.26f, -7.59f),
        new Vector2(3.34f, -1.76f), new Vector2(-3.34f, -1.76f)
    };

    public static Vector2[] cSantraDefend =
    {
        new Vector2(0,3.63f), new Vector2(0,13.23f), new Vector2(-7.72f,11.35f),new Vector2(7.72f,11.35f),new Vector2(-7.72f,2.07f),
        new Vector2(7.72f,2.07f),new Vector2(-5.26f,7.59f),new Vector2(5.26f,7.59f), new Vector2(-3.34f,1.76f), new Vector2(3.34f,1.76f)
    };

    /// <summary>
    /// Declared as Vector2[] but filled with Vector3 literals; each converts implicitly and drops
    /// z, unlike the Vector3[] defend tables. The c attacking spots run from y = 4 down to y = -15,
    /// into the p half.
    /// </summary>
    public static Vector2[] cFootballerAttackPos =
    {
        new Vector3(-3.5f,4,0), new Vector3(3.5f,4,0), new Vector3(-3f,-2,0), new Vector3(3f,-2,0), new Vector3(-4f,-8.3f,0),
        new Vector3(4f,-8.3f,0), new Vector3(-6f,-12,0), new Vector3(6f,-12,0), new Vector3(1.5f,-13.5f,0), new Vector3(-1f,-15f,0)
    };
    public static Vector2[] pFootballerAttackPos =
    {
        new Vector3(-3.5f,-4,0), new Vector3(3.5f,-4,0), new Vector3(-3f,2,0), new Vector3(3f,2,0), new Vector3(-4f,8.3f,0),
        new Vector3(4f,8.3f,0), new Vector3(-6f,12,0), new Vector3(6f,12,0), new Vector3(1.5f,13.5f,0), new Vector3(-1f,15f,0)
    };
    /// <summary>
    /// The c defending spots run from y = 15 down to y = -4; the p table mirrors them.
    /// </summary>
    public static Vector3[] cFootballerDefendPos =
    {
        new Vector3(-3.15f,15,0), new Vector3(3.15f,15,0), new Vector3(-9,10,0), new Vector3(9,10,0), new Vector3(-4,6.3f,0),
        new Vector3(4,6.3f,0), new Vector3(6,2,0), new Vector3(-6,2,0), new Vector3(4.5f,-4,0), new Vector3(-4.5f,-4,0)
    };
    public static Vector3[] pFootballerDefendPos =
    {
        new Vector3(-3.15f,-15,0), new Vector3(3.15f,-15,0), new Vector3(-9,-10,0), new Vector3(9,-10,0), new Vector3(-4,-6.3f,0),
        new Vector3(4,-6.3f,0), new Vector3(6,-2,0), new Vector3(-6,-2,0), new Vector3(4.5f,4,0), new Vector3(-4.5f,4,0)
    };
}
