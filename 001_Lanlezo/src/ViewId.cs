/*
 * Name constant for the in-game UI view, held as one shared string.
 */
using System;

public class ViewId
{
    public const String IN_GAME_VIEW = "InGameUI";
}
