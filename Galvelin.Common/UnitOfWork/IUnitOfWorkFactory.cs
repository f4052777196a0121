/*
 * Hands out IUnitOfWork instances through Create, for callers to commit and dispose.
 */
namespace Galvelin.Common.UnitOfWork
{
    public interface IUnitOfWorkFactory
    {
        IUnitOfWork Create();
    }
}
