/*
 * Flags enum of item kinds; each base value is one bit, so BlueRed equals 2|4 = 6.
 */
using System;

[Flags]
public enum ItemDataType
{
    Ingredient = 1 << 0,
    Blue = 1 << 1,
    Red = 1 << 2,
    Yellow = 1 << 3,
    Green = 1 << 4,
    BlueRed = Blue | Red,
    RedGreen = Red | Green,
    YellowGreen = Yellow | Green,
    BlueYellow = Blue | Yellow,
    RedYellow = Red | Yellow,
    BlueGreen = Blue | Green,
    Potion = 1 << 5,
    Special = 1 << 6
}
