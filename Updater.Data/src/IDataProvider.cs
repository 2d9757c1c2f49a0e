/*
 * Defines the provider names and the contract for running a query and handing rows to a callback.
 */
using System;
using System.Data.Common;

namespace Updater.Data
{
    public enum ProviderName
    {
        Firebird,
    }

    public interface IDataProvider
    {
        void GetData (string query, ProviderInfo provider, Action<DbDataReader> readerCallback);
    }
}
