/*
 * Declares the same season-scoped ResourceAzure list, get, edit, delete and add operations as
 * IResourcesDataService, with identical signatures; only the order of the list methods differs.
 */
using System;
using System.Collections.Generic;

using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Base.WebResources.Models;
using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.Contract.Interfaces.Azure
{
    public interface IResourcesRepository
    {
        List<ResourceAzure> GetAllNonPeopleResources(int season);
        List<ResourceAzure> GetAllResourceGroups(int season);
        List<ResourceAzure> GetAllResourcesByType(int season, ResourceTypes type);

        ResourceAzure GetResource(int season, Guid RALVIDORResourceId);
        /// <summary>
        /// Edit finds the record by its id while add is given only a type, and both accept a null
        /// inputGroup.
        /// </summary>
        void EditResource(int season, Guid RALVIDORResourceId, string name, string email, string phone, string slack, string teamviewer, Guid? inputGroup);
        void DeleteResource(int season, Guid RALVIDORResourceId);
        void AddResource(int season, ResourceTypes type, string name, string email, string phone, string slack, string teamviewer, Guid? inputGroup);
    }
}
