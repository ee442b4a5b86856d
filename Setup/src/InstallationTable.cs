/*
 * Builds an in-memory DataTable describing which components the installer handles, arranged as a
 * two-level tree: group rows at level 0 whose parent is ROOT, and component rows at level 1 whose
 * parent is their group's ID. The constructor creates the seven typed columns, stores the
 * platform, then fills the rows. The redistributable group's children depend on the platform,
 * while the base group always gets one child. Callers read the result through InstallationTbl.
 */
using System.Data;

namespace Setup
{
    /// <summary>
    /// Holds one DataTable built once in the constructor; nothing in this class adds or removes
    /// rows afterwards.
    /// </summary>
    public class InstallationTable
    {
        #region Константы

        /// <summary>
        /// The names of the columns that the constructor creates.
        /// </summary>
        public class TableColumns
        {
            /// <summary>
            /// Имя колонки с идентификатором исполняемого файла.
            /// </summary>
            public const string Id = "ID";

            /// <summary>
            /// Имя колонки признака необходимости установки.
            /// </summary>
            public const string Need = "Need";

            /// <summary>
            /// Имя колонки с уровнем.
            /// </summary>
            public const string Level = "Level";

            /// <summary>
            /// Имя колонки с идентификатором родительского компонента.
            /// </summary>
            public const string ParentId = "ParentID";

            /// <summary>
            /// Имя колонки признака дистрибутивного ключа.
            /// </summary>
            public const string IsDistributive = "IsDistributive";

            /// <summary>
            /// Имя колонки, указывающей, нужно ли выполнять установку.
            /// </summary>
            public const string IsToInstall = "IsToInstall";

            /// <summary>
            /// Имя колонки, указывающей, нужно ли выполнять установку, если есть старая версия.
            /// </summary>
            public const string IsToInstallIfOldVersion = "IsToInstallIfOldVersion";
        }

        /// <summary>
        /// Список компонент монитора.
        /// </summary>
        public class RootComponents
        {
            /// <summary>
            /// Идентификатор корневого узла.
            /// </summary>
            public const string Root = "ROOT";

            /// <summary>
            /// Идентификатор узла с додистрибутивами.
            /// </summary>
            public const string Redist = "REDIST";

            /// <summary>
            /// Идентификатор узла с драйверами.
            /// </summary>
            public const string Drivers = "DRIVERS";

            /// <summary>
            /// Идентификатор узла с базовыми фичами синтетика.
            /// </summary>
            public const string Base = "BASE";
        }

        #endregion

        #region Поля

        /// <summary>
        /// Public and assignable; callers read the rows through this field, and row changes made by
        /// one caller are visible to any other code holding the same InstallationTable.
        /// </summary>
        public DataTable InstallationTbl;
        /// <summary>
        /// The x86 initializer is replaced in the constructor before any row is added, so it never
        /// decides which rows appear.
        /// </summary>
        private readonly SetupOSInfo.Platform _currentPlatform = SetupOSInfo.Platform.x86;

        #endregion

        #region Конструкторы

        /// <summary>
        /// Создание таблицы установки додистрибутивов и драйверов.
        /// </summary>
        public InstallationTable(SetupOSInfo.Platform pl)
        {
            // Columns are added in a fixed order because every Rows.Add call in this class passes
            // a positional object array: the first value goes to ID, the second to Need, and so on
            // through IsToInstallIfOldVersion. Reordering these lines without reordering each
            // array would put values in the wrong columns or fail the type conversion, for example
            // an int level landing in a bool column.
            InstallationTbl = new DataTable();
            InstallationTbl.Columns.Add(TableColumns.Id, typeof (string));
            InstallationTbl.Columns.Add(TableColumns.Need, typeof (bool));
            InstallationTbl.Columns.Add(TableColumns.Level, typeof (int));
            InstallationTbl.Columns.Add(TableColumns.ParentId, typeof (string));
            InstallationTbl.Columns.Add(TableColumns.IsDistributive, typeof (bool));
            InstallationTbl.Columns.Add(TableColumns.IsToInstall, typeof (bool));
            InstallationTbl.Columns.Add(TableColumns.IsToInstallIfOldVersion, typeof (bool));

            // The platform must be stored before filling, since fillInstallationTable reads
            // _currentPlatform to pick the redistributable set; swapping these two lines would
            // always build the x86 list.
            _currentPlatform = pl;
            fillInstallationTable();
        }

        #endregion

        #region Собственные методы

        /// <summary>
        /// Adds the REDIST group row, its platform children, then the BASE group row and its child.
        /// Group rows have Need and IsDistributive false and IsToInstall true, while their child
        /// rows have all four flags true. ROOT is only referenced as a parent; no row carries it as
        /// its ID.
        /// </summary>
        private void fillInstallationTable()
        {
            //Заполняем ветку додистрибутивов
            InstallationTbl.Rows.Add(new object[]
                                         {RootComponents.Redist, false, 0, RootComponents.Root, false, true, false});

            // Only x86 and amd64 have cases; any other platform value leaves the REDIST group row
            // in the table with no children beneath it.
            switch (_currentPlatform)
            {
                case SetupOSInfo.Platform.x86:
                    // For x86 the table ends with seven rows: REDIST, Postgres, DotNet40PatchX86,
                    // ErlangX86, RabbitMq, BASE, MsiBaseProduct.
                    fillRedist_x86(1, RootComponents.Redist);
                    break;
                case SetupOSInfo.Platform.amd64:
                    // For amd64 the row count is the same, with DotNet40PatchX64 and ErlangX64 in
                    // place of the x86 entries; Postgres and RabbitMq appear under both platforms.
                    fillRedist_amd64(1, RootComponents.Redist);
                    break;
            }

            //Заполняем ветку базовых элементов
            InstallationTbl.Rows.Add(new object[]
                                         {RootComponents.Base, false, 0, RootComponents.Root, false, true, false});

            // The base group is filled the same way regardless of platform.
            fillBase(1, RootComponents.Base);
        }

        /// <summary>
        /// Adds four component rows at the given level under parentId, in the order they will be
        /// read back from the table. Each row is marked needed, distributive, to install, and to
        /// install even when an older version is present.
        /// </summary>
        private void fillRedist_x86(int level, string parentId)
        {
            InstallationTbl.Rows.Add(new object[]
                                         {
                                             Program.Postgres.Id,
                                             true,
                                             level,
                                             parentId,
                                             true,
                                             true,
                                             true
                                         });

            InstallationTbl.Rows.Add(new object[]
                                         {
                                             Program.DotNet40PatchX86.Id,
                                             true,
                                             level,
                                             parentId,
                                             true,
                                             true,
                                             true
                                         });

            InstallationTbl.Rows.Add(new object[]
                                         {
                                             Program.ErlangX86.Id,
                                             true,
                                             level,
                                             parentId,
                                             true,
                                             true,
                                             true
                                         });

            InstallationTbl.Rows.Add(new object[]
                                         {
                                             Program.RabbitMq.Id,
                                             true,
                                             level,
                                             parentId,
                                             true,
                                             true,
                                             true
                                         });
        }

        /// <summary>
        /// Mirrors fillRedist_x86 with the same four slots and flags; only the .NET patch and
        /// Erlang entries switch to their 64-bit IDs.
        /// </summary>
        private void fillRedist_amd64(int level, string parentId)
        {
            InstallationTbl.Rows.Add(new object[]
                                         {
                                             Program.Postgres.Id,
                                             true,
                                             level,
                                             parentId,
                                             true,
                                             true,
                                             true
                                         });

            InstallationTbl.Rows.Add(new object[]
                                         {
                                             Program.DotNet40PatchX64.Id,
                                             true,
                                             level,
                                             parentId,
                                             true,
                                             true,
                                             true
                                         });

            InstallationTbl.Rows.Add(new object[]
                                         {
                                             Program.ErlangX64.Id,
                                             true,
                                             level,
                                             parentId,
                                             true,
                                             true,
                                             true
                                         });
			
			InstallationTbl.Rows.Add(new object[]
                                         {
                                             Program.RabbitMq.Id,
                                             true,
                                             level,
                                             parentId,
                                             true,
                                             true,
                                             true
                                         });
        }

        /// <summary>
        /// Adds the single base product row under parentId with the same flag values as the
        /// redistributable rows.
        /// </summary>
        private void fillBase(int level, string parentId)
        {
            InstallationTbl.Rows.Add(new object[]
                                         {
                                             Program.MsiBaseProduct.Id,
                                             true,
                                             level,
                                             parentId,
                                             true,
                                             true,
                                             true
                                         });
        }
        #endregion
    }
}
