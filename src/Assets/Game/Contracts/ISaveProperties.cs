/*
 * Contract for types that write themselves into SaveProperties and rebuild a T from it.
 */
namespace Assets.Game.Contracts
{
    public interface ISaveProperties<T>
    {
        void Serialize(SaveProperties properties);
        T Deserialize(SaveProperties properties);
    }
}
