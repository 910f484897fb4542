/// <summary>
/// Shared enums for level, button, bonus and popup kinds, plus delegates for game events and button
/// presses.
/// </summary>
public enum LevelType { Simple, Complex01, Complex02, Bonus }

public enum GameButtonType { Cross, Circle, Red, Blue }

public enum BonusType { Combo_x10, Combo_x50, Combo_x100 }

public enum PopUpType { LevelUP, Bonus, Combo, NewRecord, NewBomb }

public delegate void GameEventHandler();

public delegate void GameButtonPressedEventHandler(GameButtonType type);
