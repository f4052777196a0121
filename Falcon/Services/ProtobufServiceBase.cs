using System.IO;
using Falcon.Services.Contracts;
using ProtoBuf.Meta;

namespace Falcon.Services
{
    /// <summary>
    /// Base protuff service
    /// </summary>
    /// <typeparam name="TEntity">The type of the entity.</typeparam>
    public abstract class ProtobufServiceBase<TEntity> : IProtobufService<TEntity>
        where TEntity : BaseCode
    {
        #region protected fields

        /// <summary>
        /// The compiled model.
        /// </summary>
        protected TypeModel CompiledModel;

        #endregion protected fields

        #region public methods

        /// <summary>
        /// Serializes the specified entity.
        /// </summary>
        /// <param name="entity">entity to serialize.</param>
        /// <returns>byte[].</returns>
        public byte[] Serialize(TEntity entity)
        {
            // ToArray copies the written bytes out before the stream is disposed.
            using (var memory = new MemoryStream())
            {
                CompiledModel.Serialize(memory, entity);
                return memory.ToArray();
            }
        }

        /// <summary>
        /// Deserializes the specified byte array.
        /// </summary>
        /// <param name="valueBytes">values to deserialize.</param>
        /// <returns>the entity.</returns>
        public TEntity Deserialize(byte[] valueBytes)
        {
            TEntity result;

            using (var memory = new MemoryStream(valueBytes))
            {
                // Deserializes as TEntity using whatever model the derived class compiled; the
                // bytes must come from the same model.
                result = (TEntity)CompiledModel.Deserialize(memory, null, typeof(TEntity));                
            }
            return result;
        }

        #endregion public methods

        #region protected constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtobufServiceBase{TEntity}"/> class.
        /// </summary>
        protected ProtobufServiceBase()
        {
        }
        #endregion protected constructors
    }
}
