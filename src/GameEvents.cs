/*
 * Exposes one static EventHandler that other code can subscribe to and raise.
 */
using System;

public class GameEvents
{
    public static EventHandler OnGameComplete;
}
