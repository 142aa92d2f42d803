using RALVIDOR.Base.ApiResources.Excel.HttpOutputModels.WebcastGuide;
using RALVIDOR.Common.Contract.Azure;

namespace RALVIDOR.Contract.Interfaces.Azure
{
    public interface IAPIUsers
    {
        /// <summary>
        /// Takes no input and returns nothing, so its effect shows only in stored data.
        /// </summary>
        void CollateUsers();
    }
}
