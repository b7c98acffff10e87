using System;

public class AceEvents
{
	public static EventHandler OnGameStart, OnGameEnd, OnSwipeUp, OnSwipeDown, OnPlayerRespawn;
	public static EventHandler AddCoins, AddScore, AddDistance;
	public static EventHandler playSingleshotsounds, stoploopsounds;
	// Raised without a null check, so it starts with an empty handler.
	public static EventHandler AceActionCall = delegate { };
}
