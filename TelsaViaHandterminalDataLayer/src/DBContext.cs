/*
 * Owns one SQLite connection, opened in the constructor, that every repository and schema step
 * here works through. Each repository property builds a new repository on every read, all bound to
 * that connection, so a transaction begun with StartTransaction covers writes made through any of
 * them. CheckDBUpdates reads the stored schema version, gathers every step above it and passes
 * them to RunUpdates, which applies them oldest first and records each new version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using TelsaVia.Handterminal.DataLayer.Repositories;
using TelsaVia.Handterminal.DataLayer.Versions;

namespace TelsaVia.Handterminal.DataLayer
{
    public class DBContext
    {
        /// <summary>
        /// Shared by all repositories and migration steps, and assigned once in the constructor.
        /// </summary>
        SQLiteConnection connection;
        /// <summary>
        /// Kept as a field, unlike the other repositories, because CheckDBUpdates and RunUpdates
        /// read and write the stored version through it.
        /// </summary>
        readonly VersionRepository versionRepository;

        public DBContext(string dbFileName)
        {
            // ReadWrite with Create opens the file or creates it if it is missing. The final true
            // tells sqlite-net to store DateTime values as ticks.
            connection = new SQLiteConnection(dbFileName, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.SharedCache, true);
            versionRepository = new VersionRepository(this.connection);
        }

        public void StartTransaction()
        {
            connection.BeginTransaction();
        }

        public void EndTransaction()
        {
            connection.Commit();
        }

        public void CancelTransaction()
        {
            // Checking IsInTransaction first means a call with no open transaction does nothing
            // instead of issuing a rollback.
            if (connection.IsInTransaction)
                connection.Rollback();
        }

        /// <summary>
        /// Each read returns a new instance and nothing is cached, but every instance shares the
        /// same connection and its transaction.
        /// </summary>
        public IBarcodeRepository BarcodeRepository
        {
            get
            {
                return new BarcodeRepository(this.connection);
            }
        }

        public IProductRepository ProductRepository
        {
            get
            {
                return new SimpleProductRepository(this.connection);
            }
        }

        public IDeviceRepository DeviceRepository
        {
            get
            {
                return new DeviceRepository(this.connection);
            }
        }

        public ITransactionRepository TransactionRepository
        {
            get
            {
                return new TransactionRepository(this.connection);
            }
        }

        public ISettingsRepository SettingsRepository
        {
            get
            {
                return new SettingsRepository(this.connection);
            }
        }

        public IMainGroupRepository MainGroupRepository
        {
            get
            {
                return new MainGroupRepository(this.connection);
            }
        }

        public ISubGroupRepository SubGroupRepository
        {
            get
            {
                return new SubGroupRepository(this.connection);
            }
        }

        public ISupplierRepository SupplierRepository
        {
            get
            {
                return new SupplierRepository(this.connection);
            }
        }

        public IStorageRepository StorageRepository
        {
            get
            {
                return new StorageRepository(this.connection);
            }
        }

        public ICampaignRepository CampaignRepository
        {
            get
            {
                return new CampaignRepository(this.connection);
            }
        }

        public void CheckDBUpdates()
        {
            // Each check below is independent. A stored version of 16 collects Version17,
            // Version18 and Version19. A version of 1 or lower collects all eighteen steps, and 19
            // or above collects none. A new step needs its own check here.
            var v = versionRepository.Version;

            var updates = new List<VersionBase>();
            if (v < 2)
            {
                updates.Add(new Version2());
            }
            if (v < 3)
            {
                updates.Add(new Version3());
            }
            if (v < 4)
            {
                updates.Add(new Version4());
            }
            if (v < 5)
            {
                updates.Add(new Version5());
            }
            if (v < 6)
            {
                updates.Add(new Version6());
            }
            if (v < 7)
            {
                updates.Add(new Version7());
            }
            if (v < 8)
            {
                updates.Add(new Version8());
            }
            if (v < 9)
            {
                updates.Add(new Version9());
            }
            if (v < 10)
            {
                updates.Add(new Version10());
            }
            if (v < 11)
            {
                updates.Add(new Version11());
            }
            if (v < 12)
            {
                updates.Add(new Version12());
            }
            if (v < 13)
            {
                updates.Add(new Version13());
            }
            if (v < 14)
            {
                updates.Add(new Version14());
            }
            if (v < 15)
            {
                updates.Add(new Version15());
            }
            if (v < 16)
            {
                updates.Add(new Version16());
            }
            if (v < 17)
            {
                updates.Add(new Version17());
            }
            if (v < 18)
            {
                updates.Add(new Version18());
            }
            if (v < 19)
            {
                updates.Add(new Version19());
            }

                // An empty list means the file is already at version 19 or later, so no
                // transaction is opened.
                if(updates.Any())
                RunUpdates(updates);
        }


        void RunUpdates(List<VersionBase> updates)
        {
            // Sorting by Version applies the steps oldest first, whatever order they were added
            // in. Each step gets its own transaction, so an exception from Update leaves earlier
            // steps committed and the stored version at the last step that finished.
            foreach (var u in updates.OrderBy(u => u.Version))
            {
                connection.BeginTransaction();
                u.Update(connection);

                // Written before Commit so the schema change and the new version number are
                // committed together. The next CheckDBUpdates resumes from this value.
                versionRepository.Version = u.Version;

                connection.Commit();
            }
        }
    }
}
