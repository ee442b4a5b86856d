using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using Drarerex.Analytics.DataAccess.Model;

namespace Drarerex.Analytics.DataAccess
{
    /// <summary>
    /// The analytics database, its tables in the public schema; CreateIfNotExists makes them.
    /// </summary>
    public class Storage : DbContext
    {
        public Storage(string nameOrConnectionString)
            : base(nameOrConnectionString)
        {
        }

        public DbSet<HeatMapConfiguration> HeatMapConfigurations { get; set; }
        public DbSet<DetectorSample> DetectorSamples { get; set; }
        public DbSet<ZoneSample> ZoneSamples { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.HasDefaultSchema("public");
        }
    }

    /// <summary>
    /// Makes contexts on the connection string of that name in the program's config.
    /// </summary>
    public class DbContextFactory<T> : IDbContextFactory<T> where T : DbContext
    {
        private readonly string _connectionName;

        public DbContextFactory(string connectionName)
        {
            _connectionName = connectionName;
        }

        public T Create()
        {
            return (T)Activator.CreateInstance(typeof(T), "name=" + _connectionName);
        }
    }
}
