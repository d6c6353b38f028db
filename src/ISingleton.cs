/// <summary>
/// Marks a component that exists once in a scene.
/// </summary>
public interface ISingleton
{
}
