/// <summary>
/// Shows the ammo, clamped to 0 to 99, with the same two-digit display as the life.
/// </summary>
public class BulletUIController : LifeUIController {
}
