/*
 * Integer codes for buff types; zero means no buff.
 */
using UnityEngine;

public class BuffTypeEnum
{
    public const int noBuff = 0;

    public static int weightBuffType = 1;
    public static int randomBuffType = 2;
}
