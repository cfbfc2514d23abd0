/*
 * Generic base for SQLite repositories that store entity classes as table rows and hand DTOs to
 * callers. Subclasses supply three pieces: copying an entity into a DTO, copying a DTO into an
 * entity, and finding the stored entity for a DTO. The public Insert, Update, UpdateOrInsert and
 * Delete methods are built on these three. Every write goes through a private helper that holds a
 * static lock, and list writes run as one transaction per batch. After inserts and updates, entity
 * values are copied back into the caller's DTOs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public abstract class RepositoryBase<ENTITY, DTO>
        where ENTITY : class, new()
        where DTO : class, new()
    {
        private SQLiteConnection db;
        /// <summary>
        /// Because this is a static field in a generic class, there is one lock object per
        /// ENTITY/DTO pair. Writes from repositories with different type arguments are not
        /// serialized against each other.
        /// </summary>
        private static object locker;

        public RepositoryBase(SQLiteConnection connection)
        {
            this.db = connection;

            if (locker == null)
            {
                locker = new object();
            }

            // The table query is captured once per instance and serves as the starting point for
            // lookups here and in subclasses.
            AllQueryable = db.Table<ENTITY>();
        }


        protected abstract ENTITY GetCorresponding(DTO dto);

        protected abstract void ToDTO(ENTITY entity, DTO dto);

        protected abstract void ToEntity(DTO dto, ENTITY entity);

        public TableQuery<ENTITY> AllQueryable { get; }

        /// <summary>
        /// A null predicate or a null orderBy is simply skipped, so Get(null, null) returns every
        /// row of the table.
        /// </summary>
        public List<ENTITY> Get<TValue>(Expression<Func<ENTITY, bool>> predicate, Expression<Func<ENTITY, TValue>> orderBy)
        {
            TableQuery<ENTITY> query = AllQueryable;

            if (predicate != null)
            {
                query = query.Where(predicate);
            }

            if (orderBy != null)
            {
                query = query.OrderBy(orderBy);
            }

            return query.ToList();
        }

        public List<ENTITY> Get<TValue>(Expression<Func<ENTITY, bool>> predicate)
        {
            TableQuery<ENTITY> query = AllQueryable;

            if (predicate != null)
            {
                query = query.Where(predicate);
            }

            return query.ToList();
        }

        public ENTITY Get(Expression<Func<ENTITY, bool>> predicate)
        {
            return AllQueryable.FirstOrDefault(predicate);
        }

        protected List<T> Query<T>(string query, params object[] parameters) where T : class, new()
        {
            return db.Query<T>(query, parameters);
        }

        protected TableQuery<TABLE> GetTable<TABLE>() where TABLE : class, new()
        {
            return db.Table<TABLE>();
        }

        protected IQueryable<TABLE> GetQueryable<TABLE>() where TABLE : class, new()
        {
            return db.Table<TABLE>().AsQueryable();
        }

        /// <summary>
        /// After the insert, the entity is copied back into the DTO, so values set on the entity
        /// during insertion, such as a generated key, reach the caller.
        /// </summary>
        public virtual void Insert(DTO dto)
        {
            ENTITY entity = ToEntity(dto);
            this.Insert(entity);

            ToDTO(entity, dto);
        }

        /// <summary>
        /// Insert or update a list of DTOs
        /// If the operation fails some of the changes may still executed, so use a transaction when appropriate
        /// </summary>
        /// <param name="dtoList"></param>
        public virtual void UpdateOrInsert(List<DTO> dtoList)
        {
            this.Update(dtoList, true);
        }

        /// <summary>
        /// Update a list of DTOs
        /// If the operation fails some of the changes may still executed, so use a transaction when appropriate
        /// </summary>
        /// <param name="dtoList"></param>
        public virtual void Update(List<DTO> dtoList)
        {
            this.Update(dtoList, false);
        }

        /// <summary>
        /// Insert a list of DTOs
        /// If the operation fails some of the changes may still executed, so use a transaction when appropriate
        /// </summary>
        /// <param name="dtoList"></param>
        public virtual void Insert(List<DTO> dtoList)
        {
            // Each DTO is paired with its new entity so the entity values can be copied back into
            // the right DTO after the batch insert. A null DTO makes ToEntity return null, and
            // adding that null key to the dictionary throws before anything is written.
            Dictionary<ENTITY, DTO> map = new Dictionary<ENTITY, DTO>();
            foreach (DTO dto in dtoList)
            {
                ENTITY entity = ToEntity(dto);
                map.Add(entity, dto);
            }

            Insert(map.Select(d => d.Key));

            foreach (KeyValuePair<ENTITY, DTO> pair in map)
            {
                ToDTO(pair.Key, pair.Value);
            }
        }

        public virtual void Update(DTO dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException("DTO kan ikke være null");
            }

            // Finding the stored row is left to the subclass. When no row matches, this throws
            // instead of inserting, and UpdateOrInsert is the method that falls back to inserting.
            ENTITY entity = GetCorresponding(dto);

            if (entity == null)
            {
                throw new ArgumentNullException("Fant ikke entiteten som skal oppdateres");
            }

            // The fetched entity is overwritten with the DTO values and then written back, so the
            // row is identified by whatever GetCorresponding matches on.
            ToEntity(dto, entity);
            this.Update(entity);
        }

        public virtual void Delete(DTO dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException("DTO kan ikke være null");
            }

            ENTITY entity = GetCorresponding(dto);

            if (entity == null)
            {
                throw new ArgumentNullException("Fant ikke entiteten som skal slettes");
            }

            // Deletes the entity that was found, not one built from the DTO.
            this.Delete(entity);
        }

        /// <summary>
        /// A null entity gives a null DTO. Otherwise a fresh DTO is filled through the subclass
        /// mapping.
        /// </summary>
        protected DTO ToDTO(ENTITY entity)
        {
            if (entity == null)
            {
                return null;
            }

            DTO dto = new DTO();
            this.ToDTO(entity, dto);

            return dto;
        }

        protected ENTITY ToEntity(DTO dto)
        {
            if (dto == null)
            {
                return null;
            }

            ENTITY entity = new ENTITY();
            this.ToEntity(dto, entity);

            return entity;
        }

        protected List<ENTITY> RunQuery(string sqlQuery, params object[] parameters)
        {
            return db.Query<ENTITY>(sqlQuery, parameters);
        }

        #region Private methods

        /// <summary>
        /// Every DTO is checked and mapped before any write. A null DTO, or a missing row when
        /// inserting is not allowed, therefore throws with nothing written. Example: three DTOs,
        /// one without a stored row, with insertIfNotExist true, gives an UpdateAll of two entities
        /// and then an InsertAll of one.
        /// </summary>
        private void Update(List<DTO> dtoList, bool insertIfNotExist)
        {
            Dictionary<ENTITY, DTO> existing = new Dictionary<ENTITY, DTO>();
            List<DTO> nonexisting = new List<DTO>();

            foreach (DTO dto in dtoList)
            {
                if (dto == null)
                {
                    throw new ArgumentNullException("DTO kan ikke være null");
                }

                ENTITY entity = GetCorresponding(dto);

                if (entity == null)
                {
                    if (insertIfNotExist == false)
                    {
                        throw new ArgumentNullException("Fant ikke entiteten som skal oppdateres");
                    }
                    else
                    {
                        nonexisting.Add(dto);
                    }
                }
                else
                {
                    ToEntity(dto, entity);
                    existing.Add(entity, dto);
                }
            }

            // The updates and the inserts run in separate transactions. If the insert fails, the
            // updates already made stay in place.
            this.Update(existing.Select(p => p.Key));

            if (nonexisting.Any())
            {
                // Insert(List) copies entity values back into these DTOs itself, so the loop below
                // only handles updated rows.
                this.Insert(nonexisting);
            }

            // Copies the updated entities back so the caller's DTOs reflect what was stored.
            foreach (KeyValuePair<ENTITY, DTO> pair in existing)
            {
                ToDTO(pair.Key, pair.Value);
            }
        }

        private void Insert(ENTITY entity)
        {
            lock (locker)
            {
                db.Insert(entity);
            }
        }

        private void Insert(IEnumerable<ENTITY> entities)
        {
            lock (locker)
            {
                // runInTransaction makes the whole batch succeed or fail together.
                db.InsertAll(entities, runInTransaction: true);
            }
        }

        private void Delete(ENTITY entity)
        {
            lock (locker)
            {
                db.Delete(entity);
            }
        }

        private void Update(ENTITY entity)
        {
            lock (locker)
            {
                db.Update(entity);
            }
        }

        private void Update(IEnumerable<ENTITY> entities)
        {
            lock (locker)
            {
                db.UpdateAll(entities, runInTransaction: true);
            }
        }

        /// <summary>
        /// Null entities are skipped, so the returned list can be shorter than the input.
        /// </summary>
        protected List<DTO> ToDTO(IEnumerable<ENTITY> list)
        {
            List<DTO> DTOList = new List<DTO>();

            foreach (ENTITY entity in list)
            {
                if (entity != null)
                {
                    DTOList.Add(ToDTO(entity));
                }
            }

            return DTOList;
        }

        /// <summary>
        /// Null DTOs are skipped, so the returned list can be shorter than the input.
        /// </summary>
        protected List<ENTITY> ToEntity(IEnumerable<DTO> list)
        {
            List<ENTITY> entityList = new List<ENTITY>();

            foreach (DTO dto in list)
            {
                if(dto != null)
                {
                    entityList.Add(ToEntity(dto));
                }
            }

            return entityList;
        }

        /// <summary>
        /// Create a database table for the ENTITYType if it doesn't exist
        /// The method will not do anything if it does
        /// </summary>
        protected void CreateTableIfNotExist()
        {
            this.CreateTableIfNotExist<ENTITY>();
        }

        private void CreateTableIfNotExist<TABLE>()
            where TABLE : class, new()
        {
            // Gets the table name that sqlite-net maps to this type, which is the name looked up
            // in sqlite_master.
            string tableName = db.Table<TABLE>().Table.TableName;

            // sqlite_master lists each table in the database. A count of zero for this name means
            // the table is absent.
            if (db.Query<TABLE>("SELECT name FROM sqlite_master WHERE type='table' AND name=?", tableName).Count() == 0)
            {
                // AllImplicit lets sqlite-net infer the primary key and indexes from property
                // naming conventions, in addition to attributes.
                db.CreateTable<TABLE>(CreateFlags.AllImplicit);
            }
        }

        #endregion Private methods
    }
}
