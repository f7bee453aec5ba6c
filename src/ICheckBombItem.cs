/// <summary>
/// Declares two parameterless bomb callbacks: one reacting to an explosion, one trying one.
/// </summary>
public interface ICheckBombItem
{
    void OnBombExplode();
    void TryBombExplode();
}
