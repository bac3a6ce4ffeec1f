/*
 * Multiplies width by height, then divides by the divisor when it is nonzero and smaller, else
 * subtracts it, and returns the truncated area of a circle with that radius.
 */
using System;

public class AreaCalculator
{
    private int CircleArea(int radius)
    {
        return (int)(Math.PI * radius * radius);
    }
    public int Calculate(int width, int height, int divisor = 0)
    {
        var product = width * height;
        // Calculate(4, 5, 3): 20 > 3, so integer division gives 6, and π·36 ≈ 113.1 truncates to
        // 113.
        if (divisor != 0 && product > divisor)
        {
            product /= divisor;
        }
        else
        {
            product -= divisor;
        }
        return CircleArea(product);
    }
}
