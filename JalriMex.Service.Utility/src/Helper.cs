/*
 * Locates .NET configuration files and sections for an assembly by trying sources in a fixed
 * order. It first tries the assembly's own "<codebase path>.config", then the AppDomain's
 * configuration file. Next it tries the same per-assembly file for other loaded assemblies outside
 * the GAC, and finally app.config or Web.config in the assembly's directory. GetConfiguration
 * returns the first file that exists, while GetSection returns the first section found, so a file
 * that lacks the section does not stop the search. A missing file yields null rather than an
 * exception.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Configuration;

namespace JalriMex.Service.Utility
{    
    /// <summary>
    /// 和配置信息相关的类
    /// </summary>    
    public static class Helper
    {
        // Fields
        public static string RunTimeConfigurationFile;
        private const string AppConfigFile = "app.config";
        private const string WebConfigFile = "Web.config";

        // Methods
        public static Configuration GetDomainConfiguration()
        {
            // Null or empty when the domain was set up without a configuration file, in which case
            // callers get null.
            string configurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            if (!string.IsNullOrEmpty(configurationFile))
            {
                return GetConfiguration(configurationFile);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the assembly that defines the type.
        /// </summary>
        public static Configuration GetConfiguration(Type type)
        {
            return GetConfiguration(Assembly.GetAssembly(type));
        }

        public static Configuration GetConfiguration(Assembly assembly)
        {
            // check client 
            Configuration configuration = null;
            Assembly originalAssembly = assembly;

            // Dynamic assemblies skip their own-file step, because reading CodeBase on them
            // throws.
            if (!assembly.IsDynamic)
            {
                configuration = GetConfigurationImpl(assembly);
            }
            if (configuration != null)
            {
                return configuration;
            }

            // check runtime state
            configuration = GetDomainConfiguration();
            if (configuration != null)
            {
                return configuration;
            }

            // check with the parent state
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            // Loaded assemblies are tried in the order GetAssemblies returns them, and the first
            // existing config file wins.
            for (int i = 0; i < assemblies.Length; i++)
            {
                if (!assemblies[i].GlobalAssemblyCache && !(assembly is AssemblyBuilder))
                {
                    assembly = assemblies[i];
                    if (!assembly.IsDynamic)
                    {
                        configuration = GetConfigurationImpl(assembly);
                    }
                    if (configuration != null)
                    {
                        return configuration;
                    }
                }
            }

            // fail back
            return GetDefaultConfiguration(originalAssembly ?? assembly);
        }

        public static Configuration GetConfiguration(string configFile)
        {
            // Relative names are resolved against the AppDomain base directory, so
            // "Service.config" becomes "<base directory>\Service.config".
            if (!Path.IsPathRooted(configFile))
            {
                configFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configFile);
            }
            if (File.Exists(configFile))
            {
                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap
                {
                    ExeConfigFilename = configFile
                };
                // ConfigurationUserLevel.None opens only the mapped file, without per-user roaming
                // or local files.
                return ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
            }
            return null;
        }

        private static Configuration GetDefaultConfiguration(Assembly assembly)
        {
            // A dynamic assembly has no file location, so the AppDomain base directory is searched
            // instead.
            if (assembly.IsDynamic)
            {
                return GetDefaultConfiguration(AppDomain.CurrentDomain.BaseDirectory);
            }
            Uri codebase = new Uri(assembly.CodeBase);
            return GetDefaultConfiguration(Path.GetDirectoryName(codebase.LocalPath));
        }

        private static Configuration GetDefaultConfiguration(string path)
        {
            string path2 = Path.Combine(path, AppConfigFile);
            // app.config wins when both files exist; if neither exists, GetConfiguration returns
            // null for the Web.config path.
            if (!File.Exists(path2))
            {
                path2 = Path.Combine(path, WebConfigFile);
            }
            return GetConfiguration(path2);
        }


        /// <summary>
        /// 从当前应用程序设置的ConfigurationFile属性得到Configuration对象
        /// 然后在该Configuration对象中得到指定的ConfigurationSection，
        /// 如果没有该ConfigurationSection或者ConfigurationFile属性没有被设置则返回null
        /// </summary>
        /// <param name="sectionName">ConfigurationSection的名字</param>
        /// <returns>ConfigurationSection</returns>
        public static ConfigurationSection GetSectionFromDomainConfiguration(string sectionName)
        {
            Configuration configuration = GetDomainConfiguration();
            if (configuration == null)
            {
                return null;
            }
            return GetSectionImpl(configuration, sectionName);
        }

        public static ConfigurationSection GetSection(string sectionName, Type type)
        {
           return GetSection(sectionName, Assembly.GetAssembly(type));
        }
        public static ConfigurationSection GetSection(string sectionName, Assembly assembly)
        {
            ConfigurationSection section = null;
            Assembly originalAssembly = assembly;
            // Same dynamic-assembly guard as in GetConfiguration; section stays null and the
            // search continues.
            if (!assembly.IsDynamic)
            {
                section = GetSectionImpl(GetConfigurationImpl(assembly), sectionName);
            }
            if (section == null)
            {
                section = GetSectionFromDomainConfiguration(sectionName);
                if (section != null)
                {
                    return section;
                }
                // Unlike GetConfiguration, a file that exists but lacks the section is passed over
                // here.
                Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                for (int i = 0; i < assemblies.Length; i++)
                {
                    assembly = assemblies[i];
                    if (!assembly.GlobalAssemblyCache && !(assembly is AssemblyBuilder))
                    {
                        if (!assembly.IsDynamic)
                        {
                            section = GetSectionImpl(GetConfigurationImpl(assembly), sectionName);
                            if (section != null)
                            {
                                return section;
                            }
                        }
                    }
                }
                // Last resort; the result may still be null when no default file exists or the
                // file lacks the section.
                section = GetSectionImpl(GetDefaultConfiguration(originalAssembly ?? assembly), sectionName);
            }
            return section;
        }

        public static string GetConfigurationName(Type type)
        {
            return GetConfigurationName(Assembly.GetAssembly(type));         
        }

        public static string GetConfigurationName(Assembly assembly)
        {
            Uri uri = new Uri(assembly.CodeBase);
            // Appends rather than replaces the extension, so C:\svc\bin\Foo.dll gives
            // C:\svc\bin\Foo.dll.config.
            return uri.LocalPath + ".config";
        }

        private static Configuration GetConfigurationImpl(Assembly assembly)
        {
            if (assembly == null)
            {
                return null;
            }
            string configurationName = GetConfigurationName(assembly);
            Configuration configuration = GetConfiguration(configurationName);
            return configuration;
        }

        private static ConfigurationSection GetSectionImpl(Configuration configuration, string sectionName)
        {
            if (configuration == null)
            {
                return null;
            }
            // Configuration.GetSection returns null for an undeclared section, and GetSection
            // treats that as not found.
            return configuration.GetSection(sectionName);
        }
    }
}
