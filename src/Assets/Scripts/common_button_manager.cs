// The game's button bookkeeping, created by game_manager.
public class common_button_manager
{
}
