/*
 * Exception that carries the dead Unit in a public field.
 */
using System;

public class UnitIsDeadException : Exception
{
    public Unit unit;

    public UnitIsDeadException(Unit unit)
    {
        this.unit = unit;
    }
   
}
