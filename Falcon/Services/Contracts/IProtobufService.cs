namespace Falcon.Services.Contracts
{
    /// <summary>
    /// Turns a code record into protobuf bytes and back.
    /// </summary>
    public interface IProtobufService<TEntity> where TEntity : BaseCode
    {
        byte[] Serialize(TEntity entity);

        TEntity Deserialize(byte[] valueBytes);
    }
}
