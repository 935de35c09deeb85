//////////////////////////////
// enum controls the different states in the battle system, each states is a different phase in the battle
// Start is when the level first loads in
// player turn is when the player types in there answer
// enemy turn is when the enemy attacks
// Won/Lost is a phase that only occurs when the player wins/losses the battle, resulting in there respective screens popping up
public enum States{
    START, PLAYERTURN, ENEMYTURN,  WON, LOST
}
