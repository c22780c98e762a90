/// <summary>
/// Quest layouts, named by the number of buttons each one uses.
/// </summary>
public enum QuestType { fourButtons, twoButtons, eightButtons };
