using System;
using System.ComponentModel;

namespace VALNOTRA.Common
{
    /// <summary>
    /// This utility is used to share configuration among other classes.
    /// Please note that all values in this utility is in string format.
    /// If you use it to store other data type for example DateTime, you may need to convert to string first.
    /// </summary>
    public interface ICustomConfig : INotifyPropertyChanged
    {
        /// <summary>
        /// Registers a configuration.
        /// The configuration can only be registered once.
        /// If you need to change the value runtime, use the Set() function.
        /// </summary>
        /// <typeparam name="T">The data type of the configuration.</typeparam>
        /// <param name="name">The name of the configuration.</param>
        /// <param name="defaultValue">The default value of the configuration.</param>
        void Register<T>(string name, T defaultValue);

        /// <summary>
        /// Indicates whether the config key exists.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        bool Contains(string name);

        /// <summary>
        /// Gets the value of the configuration.
        /// </summary>
        /// <typeparam name="T">The data type of the configuration.</typeparam>
        /// <param name="name">The name of the configuration.</param>
        /// <param name="defaultValue">The default value of the configuration.</param>
        /// <returns></returns>
        T Get<T>(string name, T defaultValue);
        
        /// <summary>
        /// Sets the value of the configuration.
        /// </summary>
        /// <typeparam name="T">The data type of the configuration.</typeparam>
        /// <param name="name">The name of the configuration.</param>
        /// <param name="value">The value of the configuration. </param>
        void Set<T>(string name, T value);
        
        /// <summary>
        /// The utility will monitor the change of the configuration, this function discards the changes and reload the configuration.
        /// </summary>
        void Reload();
        
        /// <summary>
        /// Saves all Set operation to file.
        /// </summary>
        void Save();

        /// <summary>
        /// Reloads configuration using current user setting.
        /// </summary>
        void Upgrade();
    }
}
