namespace Setup.Properties {
    /// <summary>
    ///   Класс ресурса со символом, для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан средством StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX, а затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Setup.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует.
        /// </summary>
        internal static string Absent {
            get {
                return ResourceManager.GetString("Absent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на BASE.
        /// </summary>
        internal static string BASE {
            get {
                return ResourceManager.GetString("BASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Базовый дистрибутив.
        /// </summary>
        internal static string BaseProduct {
            get {
                return ResourceManager.GetString("BaseProduct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap big {
            get {
                object obj = ResourceManager.GetObject("big", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Dotnet40.
        /// </summary>
        internal static string Dotnet40 {
            get {
                return ResourceManager.GetString("Dotnet40", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Dotnet40Patch_x64.
        /// </summary>
        internal static string Dotnet40Patch_x64 {
            get {
                return ResourceManager.GetString("Dotnet40Patch_x64", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Dotnet40Patch_x86.
        /// </summary>
        internal static string Dotnet40Patch_x86 {
            get {
                return ResourceManager.GetString("Dotnet40Patch_x86", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Драйвера видео.
        /// </summary>
        internal static string DRIVERS {
            get {
                return ResourceManager.GetString("DRIVERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Erlang_x64.
        /// </summary>
        internal static string Erlang_x64 {
            get {
                return ResourceManager.GetString("Erlang_x64", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Erlang_x86.
        /// </summary>
        internal static string Erlang_x86 {
            get {
                return ResourceManager.GetString("Erlang_x86", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не могу установить на данной ОС. Рекомендуется установка на Windows XP SP3, Windows Server 2003, Windows Vista, Windows Server 2008, Windows Server 2008R2 или Windows 7. Прервать установку?.
        /// </summary>
        internal static string ErrorBadWinVer {
            get {
                return ResourceManager.GetString("ErrorBadWinVer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось найти файлы дистрибутива в папке .
        /// </summary>
        internal static string ErrorFindMstFiles {
            get {
                return ResourceManager.GetString("ErrorFindMstFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Завершение.
        /// </summary>
        internal static string Finish {
            get {
                return ResourceManager.GetString("Finish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Возвращает приведенное ниже наложение текста для значка, локализованное на основе поиска ресурса значка для +
        ///   текущей культуры interface.
        /// </summary>
        internal static System.Drawing.Icon install {
            get {
                object obj = ResourceManager.GetObject("install", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка.
        /// </summary>
        internal static string InstallationWizard {
            get {
                return ResourceManager.GetString("InstallationWizard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установлено.
        /// </summary>
        internal static string Installed {
            get {
                return ResourceManager.GetString("Installed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка завершилась неудачей..
        /// </summary>
        internal static string InstallFailed {
            get {
                return ResourceManager.GetString("InstallFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка завершилась..
        /// </summary>
        internal static string InstallFinished {
            get {
                return ResourceManager.GetString("InstallFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка.
        /// </summary>
        internal static string Installing {
            get {
                return ResourceManager.GetString("Installing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка завершилась успешно..
        /// </summary>
        internal static string InstallSuccess {
            get {
                return ResourceManager.GetString("InstallSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не могу установить патч: Intellect не установлен. Сначала установите Intellect..
        /// </summary>
        internal static string IntellectIsNotInstalled {
            get {
                return ResourceManager.GetString("IntellectIsNotInstalled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установить.
        /// </summary>
        internal static string IsToInstallTreeColumnHeaderText {
            get {
                return ResourceManager.GetString("IsToInstallTreeColumnHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление.
        /// </summary>
        internal static string Newerversion {
            get {
                return ResourceManager.GetString("Newerversion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недоступно.
        /// </summary>
        internal static string Nodistr {
            get {
                return ResourceManager.GetString("Nodistr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Устаревшая версия.
        /// </summary>
        internal static string Oldversion {
            get {
                return ResourceManager.GetString("Oldversion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Obvetix.
        /// </summary>
        internal static string Postgres {
            get {
                return ResourceManager.GetString("Postgres", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный параметр языка..
        /// </summary>
        internal static string Program_SetLanguage_Invalid_language_parameter {
            get {
                return ResourceManager.GetString("Program_SetLanguage_Invalid_language_parameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Obvetix.
        /// </summary>
        internal static string RabbitMQ {
            get {
                return ResourceManager.GetString("RabbitMQ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У компьютера обнаружены незавершенные операции. Необходимо перезагрузить компьютер, чтобы программа продолжила установку.
        ///Приложение будет автоматически закрыто и запнется после перезахода в систему.
        ///Пожалуйста, перезагрузите компьютер.
        ///После перезагрузки программа установки продолжит процесс. 
        ///Перезагрузить компьютер?.
        /// </summary>
        internal static string RebootRequest {
            get {
                return ResourceManager.GetString("RebootRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дополнительные компоненты.
        /// </summary>
        internal static string REDIST {
            get {
                return ResourceManager.GetString("REDIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Redist2010_x64.
        /// </summary>
        internal static string Redist2010_x64 {
            get {
                return ResourceManager.GetString("Redist2010_x64", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Redist2010_x86.
        /// </summary>
        internal static string Redist2010_x86 {
            get {
                return ResourceManager.GetString("Redist2010_x86", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap small {
            get {
                object obj = ResourceManager.GetObject("small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
