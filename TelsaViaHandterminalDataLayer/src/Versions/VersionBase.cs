/*
 * Base for schema steps: each one carries its target version number and applies its changes in
 * Update.
 */
using SQLite;
using System;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    public abstract class VersionBase
    {
        public int Version { get;  }

        public VersionBase(int version)
        {
            this.Version = version;
        }

        public abstract void Update(SQLiteConnection connection);
    }
}
