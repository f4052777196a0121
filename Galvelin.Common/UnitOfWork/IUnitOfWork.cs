/*
 * A disposable unit of work that is finished by calling Commit.
 */
using System;

namespace Galvelin.Common.UnitOfWork
{
    public interface IUnitOfWork : IDisposable
    {
        void Commit();
    }
}
