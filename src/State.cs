/// <summary>
/// Lifecycle phases of the game: loading, running, paused and quitting.
/// </summary>
public enum State
{
    Loading,
    Running,
    Paused,
    Quitting
};
