using System;
using System.Runtime.Serialization;

namespace Ixvetia.DataLogger.ServiceMQTT.Model
{
    /// <summary>
    /// Type des données à transferer à l'envoi des fichiers.
    /// </summary>
    [DataContract]
    public enum DataAggregationType
    {
        /// <summary>
        /// Toutes les données dans un fichier.
        /// </summary>
        OneFile,

        /// <summary>
        /// Les données par appareils dans un fichier par appareille.
        /// </summary>
        OneFilePerEquipement,
    }
}
