/*
 * Each Write overload maps its message to an entity and hands store the entity, its Unix time and
 * a selector for its DbSet. store sets the id and the time, opens a new context from the factory,
 * reads the newest stored time for that source, then adds and saves the row. The factory is the
 * only state kept between calls.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Infrastructure;
using System.Linq;
using Drarerex.Analytics.DataAccess.Model;
using Drarerex.Analytics.DataContract.Exceptions;
using Drarerex.Analytics.DataContract.HeatMap;

namespace Drarerex.Analytics.DataAccess.BL
{
    public interface IHeatMapDataWriterService
    {
        void Write(ConfigurationMessage message);
        void Write(DetectorMessage message);
        void Write(ZoneMessage message);
    }

    /// <summary>
    /// Stores each message as one row. A message older than the newest row of its kind for the
    /// same source throws OldMessageException; a database fault throws DbException.
    /// </summary>
    public class HeatMapDataWriterService : IHeatMapDataWriterService
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        private readonly IDbContextFactory<Storage> _factory;

        public HeatMapDataWriterService(IDbContextFactory<Storage> factory)
        {
            _factory = factory;
        }

        public void Write(ConfigurationMessage message)
        {
            store(new HeatMapConfiguration { SourceUid = message.Source.Uid, Name = message.Source.Name, Width = message.Width, Height = message.Height },
                message.Time, s => s.HeatMapConfigurations);
        }

        public void Write(DetectorMessage message)
        {
            store(new DetectorSample { SourceUid = message.SourceUid, X = message.X, Y = message.Y }, message.Time, s => s.DetectorSamples);
        }

        public void Write(ZoneMessage message)
        {
            store(new ZoneSample { SourceUid = message.SourceUid, ZoneId = message.ZoneId, Count = message.Count }, message.Time, s => s.ZoneSamples);
        }

        private void store<T>(T record, long unixTime, Func<Storage, DbSet<T>> table) where T : SourceRecord
        {
            record.Id = Guid.NewGuid();
            // Time is Unix seconds: 86400 becomes 1970-01-02 00:00:00.
            record.Time = Epoch.AddSeconds(unixTime);
            try
            {
                // Each call gets its own context, disposed even when the age check throws.
                using (var storage = _factory.Create())
                {
                    // EF names each table by the plural of its entity class.
                    var newest = storage.Database.SqlQuery<DateTime?>(
                        "SELECT MAX(\"Time\") FROM public.\"" + typeof(T).Name + "s\" WHERE \"SourceUid\" = {0}",
                        record.SourceUid).Single();
                    // With no row for the source MAX gives null and the lifted comparison is
                    // false, so a first message is stored; a message equal in time to the newest
                    // is stored too.
                    if (newest > record.Time)
                        throw new OldMessageException(string.Format("{0} of {1} at {2} is older than the stored one at {3}",
                            typeof(T).Name, record.SourceUid, record.Time, newest));
                    // Adding and saving happen in the context that made the check.
                    table(storage).Add(record);
                    storage.SaveChanges();
                }
            }
            catch (Exception ex) when (ex is System.Data.Common.DbException || ex is EntityException || ex is DbUpdateException)
            {
                // OldMessageException is not among the filtered types, so it leaves store
                // unwrapped; only these provider faults become DbException, with the original kept
                // as inner exception.
                throw new DbException("Analytics database fault: " + ex.Message, ex);
            }
        }
    }
}
