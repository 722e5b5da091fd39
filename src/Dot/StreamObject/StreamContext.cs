/*
 * Runs all database work for the entity layer on one ADO.NET connection. The provider and
 * connection string come from the named configuration entry, and the connection opens lazily on
 * the first command. Entity calls build SQL from the type's mappings, and every value is passed as
 * a @pN parameter numbered by its place in a value list. Selects read all rows into object arrays,
 * and Fill copies them into properties by position. When Writeable is set, the first Execute
 * begins a transaction that later commands join until Commit or RollBack; Close rolls back
 * whatever is still open.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Globalization;
using System.Reflection;

namespace Dot.StreamObject
{
    /// <summary>
    /// One connection to the database named by a connection string. The writes of a Writeable
    /// context run in one transaction that Commit ends; Close rolls back what was not committed.
    /// </summary>
    public class StreamContext
    {
        private DbConnection _Connection;
        private DbTransaction _Transaction;
        private bool _Writeable = false;

        public StreamContext(string cDbName)
        {
            // A name missing from the configuration gives a null setting, and the next line throws
            // on it.
            ConnectionStringSettings objSetting = ConfigurationManager.ConnectionStrings[cDbName];
            _Connection = DbProviderFactories.GetFactory(objSetting.ProviderName).CreateConnection();
            _Connection.ConnectionString = objSetting.ConnectionString;
        }

        public bool Writeable
        {
            get { return _Writeable; }
            set { _Writeable = value; }
        }

        public void Commit()
        {
            if (_Transaction != null)
            {
                _Transaction.Commit();
                // Clearing the field lets the next write on a Writeable context begin a fresh
                // transaction.
                _Transaction = null;
            }
        }

        public void RollBack()
        {
            if (_Transaction != null)
            {
                _Transaction.Rollback();
                _Transaction = null;
            }
        }

        public void Close()
        {
            // Rolling back first discards any writes that were not committed before the connection
            // closes.
            RollBack();
            _Connection.Close();
        }

        public List<EntityObject> RetrieveEntitys(CriteriaRetrieve objCriteria)
        {
            // Each entity is still created as the criteria's entity type, so callers can cast the
            // results down.
            return RetrieveEntitys<EntityObject>(objCriteria);
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject
        {
            List<object> lcValues = new List<object>();
            string lcSql = objCriteria.ToSql(lcValues);
            List<T> lcEntitys = new List<T>();
            // The cap passed here is 0; any row limit comes from the LIMIT that CriteriaRetrieve
            // writes.
            foreach (object[] lcRow in Select(lcSql, lcValues, 0, null))
            {
                // The instance is built from the criteria's type, not from T, so the cast fails
                // when that type is not a T. The type also needs a public parameterless
                // constructor.
                T objEntity = (T)Activator.CreateInstance(objCriteria.EntityType);
                Fill(objEntity, lcRow);
                lcEntitys.Add(objEntity);
            }
            return lcEntitys;
        }

        /// <summary>
        /// The first entity that the criteria find, or null.
        /// </summary>
        public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
        {
            List<EntityObject> lcEntitys = RetrieveEntitys(objCriteria);
            return lcEntitys.Count == 0 ? null : lcEntitys[0];
        }

        /// <summary>
        /// Fills the entity by its key; Verified when it is found.
        /// </summary>
        public void RetrieveEntity(EntityObject objEntity)
        {
            List<object> lcValues = new List<object>();
            // KeyWhere appends the key values to the empty list, so they bind from @p0 upward in
            // property order.
            string lcSql = "SELECT " + EntityObject.ColumnList(objEntity.GetType()) + " FROM " + Table(objEntity) + " WHERE " + KeyWhere(objEntity, lcValues);
            List<object[]> lcRows = Select(lcSql, lcValues, 1, null);
            // When no row matches, the entity keeps its current values and its Verified flag is
            // left unchanged.
            if (lcRows.Count > 0)
            {
                Fill(objEntity, lcRows[0]);
            }
        }

        /// <summary>
        /// Updates a Verified entity by its key, else inserts it.
        /// </summary>
        public void SaveChanges(EntityObject objEntity)
        {
            List<object> lcValues = new List<object>();
            List<string> lcNames = new List<string>();
            string lcSql;
            if (objEntity.Verified)
            {
                foreach (var objColumn in EntityObject.Columns(objEntity.GetType()))
                {
                    // Key columns are left out of SET. KeyWhere then appends them to the same
                    // list, so they bind after the other columns. Example, if APMDTLMEntity's
                    // properties come back in declared order: SET "APM_DET_AMT" = @p0 WHERE
                    // "APM_NO" = @p1 AND "APM_DET_SEQ" = @p2.
                    if (!objColumn.Value.PrimaryKey)
                    {
                        // Command applies ToDb again. The second pass leaves already converted
                        // values as they are, since DBNull, text and ints pass through unchanged.
                        lcValues.Add(ToDb(objColumn.Key.GetValue(objEntity, null)));
                        lcNames.Add(Condition.Column(objColumn.Value.ColumnName) + " = @p" + (lcValues.Count - 1));
                    }
                }
                lcSql = "UPDATE " + Table(objEntity) + " SET " + string.Join(", ", lcNames) + " WHERE " + KeyWhere(objEntity, lcValues);
            }
            else
            {
                List<string> lcParameters = new List<string>();
                foreach (var objColumn in EntityObject.Columns(objEntity.GetType()))
                {
                    // Every mapped column is inserted, keys included. Each placeholder takes its
                    // value's index, so names and values stay in step.
                    lcValues.Add(ToDb(objColumn.Key.GetValue(objEntity, null)));
                    lcNames.Add(Condition.Column(objColumn.Value.ColumnName));
                    lcParameters.Add("@p" + (lcValues.Count - 1));
                }
                lcSql = "INSERT INTO " + Table(objEntity) + " (" + string.Join(", ", lcNames) + ") VALUES (" + string.Join(", ", lcParameters) + ")";
            }
            // The affected row count is not checked, so an UPDATE that matches no row still marks
            // the entity Verified.
            Execute(lcSql, lcValues);
            objEntity.Verified = true;
        }

        public void DeleteEntity(EntityObject objEntity)
        {
            List<object> lcValues = new List<object>();
            // Only the key columns form the WHERE, so every row with those key values is removed.
            Execute("DELETE FROM " + Table(objEntity) + " WHERE " + KeyWhere(objEntity, lcValues), lcValues);
        }

        /// <summary>
        /// Runs a write; a Writeable context runs it in its transaction, which it begins when there is none.
        /// </summary>
        internal int Execute(string cSql, IList<object> objValues)
        {
            // Open does nothing when the connection is already open, so each command can call it.
            Open();
            // A context that is not Writeable runs each write with no transaction at all.
            if (_Writeable && _Transaction == null)
            {
                _Transaction = _Connection.BeginTransaction();
            }
            using (DbCommand objCommand = Command(cSql, objValues))
            {
                return objCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The rows of a query (iTop rows at most, 0 = all), read to the end so that no reader stays open.
        /// </summary>
        internal List<object[]> Select(string cSql, IList<object> objValues, int iTop, List<string> objNames)
        {
            Open();
            List<object[]> lcRows = new List<object[]>();
            using (DbCommand objCommand = Command(cSql, objValues))
            using (DbDataReader objReader = objCommand.ExecuteReader())
            {
                // Names are collected only when a list is given, as QueryRows does; entity reads
                // pass null.
                if (objNames != null)
                {
                    for (int i = 0; i < objReader.FieldCount; i++)
                    {
                        objNames.Add(objReader.GetName(i));
                    }
                }
                // The cap is tested before Read, so no extra row is fetched once it is reached.
                // Example: iTop 1 reads one row and stops; iTop 0 reads until Read returns false.
                while ((iTop == 0 || lcRows.Count < iTop) && objReader.Read())
                {
                    object[] lcRow = new object[objReader.FieldCount];
                    // GetValues fills the array in select-list order, and Fill matches properties
                    // to that order.
                    objReader.GetValues(lcRow);
                    lcRows.Add(lcRow);
                }
            }
            return lcRows;
        }

        private void Open()
        {
            if (_Connection.State != System.Data.ConnectionState.Open)
            {
                _Connection.Open();
            }
        }

        private DbCommand Command(string cSql, IList<object> objValues)
        {
            DbCommand objCommand = _Connection.CreateCommand();
            objCommand.CommandText = cSql;
            // Every command, reads included, joins the open transaction, so reads on a Writeable
            // context run inside it.
            objCommand.Transaction = _Transaction;
            for (int i = 0; objValues != null && i < objValues.Count; i++)
            {
                DbParameter objParameter = objCommand.CreateParameter();
                // Parameter names follow list position, matching the @pN text the SQL builders
                // wrote for each value.
                objParameter.ParameterName = "@p" + i;
                objParameter.Value = ToDb(objValues[i]);
                objCommand.Parameters.Add(objParameter);
            }
            return objCommand;
        }

        private static object ToDb(object cValue)
        {
            // Null, and DateTime.MinValue (the default of an unset DateTime property), are both
            // written as NULL.
            if (cValue == null || (cValue is DateTime && (DateTime)cValue == DateTime.MinValue))
            {
                return DBNull.Value;
            }
            if (cValue is DateTime)
            {
                // Dates go out as invariant text to the second, dropping any fraction. FromDb
                // parses text like this back when the property is a DateTime.
                return ((DateTime)cValue).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            if (cValue is bool)
            {
                // Bools are stored as 1 or 0.
                return (bool)cValue ? 1 : 0;
            }
            return cValue;
        }

        internal static object FromDb(object cValue, Type objType)
        {
            // Text read for a DateTime property is parsed. Any other value goes through
            // Convert.ChangeType, which throws when it cannot convert, such as unparsable text for
            // a numeric property.
            if (cValue is string && objType == typeof(DateTime))
            {
                return DateTime.Parse((string)cValue, CultureInfo.InvariantCulture);
            }
            return Convert.ChangeType(cValue, objType, CultureInfo.InvariantCulture);
        }

        private static void Fill(EntityObject objEntity, object[] lcRow)
        {
            // i walks the row in the same Columns order that built the select list.
            int i = 0;
            foreach (var objColumn in EntityObject.Columns(objEntity.GetType()))
            {
                // A NULL column leaves the property at its current value, such as an empty string,
                // zero or DateTime.MinValue.
                if (!(lcRow[i] is DBNull))
                {
                    objColumn.Key.SetValue(objEntity, FromDb(lcRow[i], objColumn.Key.PropertyType), null);
                }
                i++;
            }
            objEntity.Verified = true;
        }

        private static string Table(EntityObject objEntity)
        {
            return Condition.Column(EntityObject.TableOf(objEntity.GetType()));
        }

        private static string KeyWhere(EntityObject objEntity, List<object> objValues)
        {
            List<string> lcTerms = new List<string>();
            foreach (var objColumn in EntityObject.Columns(objEntity.GetType()))
            {
                if (objColumn.Value.PrimaryKey)
                {
                    objValues.Add(objColumn.Key.GetValue(objEntity, null));
                    lcTerms.Add(Condition.Column(objColumn.Value.ColumnName) + " = @p" + (objValues.Count - 1));
                }
            }
            return string.Join(" AND ", lcTerms);
        }
    }
}
