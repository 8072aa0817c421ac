/// <summary>
/// A plain data class holding only a 64-bit id.
/// </summary>
public class WeaponInfo
{
    public long id;
}
