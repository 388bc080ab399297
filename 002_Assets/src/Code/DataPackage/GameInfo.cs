/*
 * Holds one process-wide static long balance, starting at zero.
 */
using UnityEngine;
public static class GameInfo
{
    public static long DiBaoMoney = 0;
}
