using System.Collections.Generic;
using ZenvoTec.Datas;

namespace ZenvoTec
{
    /// <summary>
    /// Interface du moteur de stockage.
    /// </summary>
    public interface IStorageEngine
    {
        /// <summary>
        /// Permet de sauvegarder des paramètres
        /// </summary>
        /// <typeparam name="T">Le type de la donnée a sauvegarder</typeparam>
        /// <param name="data">L'objet de type T qui doit être stocké</param>
        void Save<T>(T data) where T : class;

        /// <summary>
        /// Permet de charger une donnée en fonction de son type
        /// </summary>
        /// <typeparam name="T">Le type de la donnée a récupérer</typeparam>
        /// <returns>Les informations retournées</returns>
        T Load<T>() where T : class;

        /// <summary>
        /// Permet de sauvegarder une collection
        /// </summary>
        /// <typeparam name="T">Le type de la donnée a sauvegarder</typeparam>
        /// <param name="collection">La collection que l'on souhaite sauvegarder</param>
        void SaveCollection<T>(ICollection<T> collection) where T : class;

        /// <summary>
        /// Permet de récupérer une collection en fonction du type donné.
        /// </summary>
        /// <typeparam name="T">Le type de la donnée a enregistrer</typeparam>
        /// <returns>Les informations retournées</returns>
        ICollection<T> LoadCollection<T>() where T : class;

        /// <summary>
        /// Permet de récupérer les paramètres de l'application
        /// </summary>
        /// <returns>Les paramètres</returns>
        CSettings GetSettings();

        /// <summary>
        /// Permet de lire le dialing plan
        /// </summary>
        CDialingPlan GetDialingPlan();

        /// <summary>
        /// Retourne les fiches stockées
        /// </summary>
        /// <returns>Les contacts</returns>
        CContact[] GetContacts();

        /// <summary>
        /// Supprime les fiches associées aux répertoires donnés
        /// </summary>
        /// <param name="guids">Les guids des répertoires</param>
        void DeleteContactsByDirectory(string[] guids);
    }
}
