/// <summary>
/// A flying zombie, killed the same way as Zombie.
/// </summary>
public class ZombieBat : Zombie
{
}
