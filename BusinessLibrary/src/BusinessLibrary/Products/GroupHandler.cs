using DTOLibrary;
using System.Collections.Generic;
using TelsaVia.Handterminal.DataLayer;
using TelsaVia.Handterminal.DataLayer.Repositories;

namespace BusinessLibrary.Products {

    /// <summary>
    /// Business class that handles groups and sub groups of products
    /// </summary>
    public class GroupHandler {
        private readonly IProductRepository repository;
        private readonly IMainGroupRepository mainGroupRepository;
        private readonly ISubGroupRepository subGroupRepository;

        /// <summary>
        /// Sets up this class with the provided repositories
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="mainGroupRepository"></param>
        /// <param name="subGroupRepository"></param>
        public GroupHandler(IProductRepository repository, IMainGroupRepository mainGroupRepository, ISubGroupRepository subGroupRepository) {
            this.repository = repository;
            this.mainGroupRepository = mainGroupRepository;
            this.subGroupRepository = subGroupRepository;
        }

        public GroupHandler(DBContext context) : this(context.ProductRepository, context.MainGroupRepository, context.SubGroupRepository) {
        }

        /// <summary>
        /// Returns all main groups registered in the database
        /// </summary>
        public List<LookupValue> GetAllMainGroups() {
            return this.mainGroupRepository.GetAllMainGroups();
        }

        /// <summary>
        /// Returns the main group no for the specified main group
        /// </summary>
        /// <param name="mainGroup">The group to get the no for</param>
        public int? GetMainGroupNoFromMainGroup(string mainGroup) {
            return this.mainGroupRepository.GetMainGroupNoFromMainGroup(mainGroup);
        }

        /// <summary>
        /// Gets all sub groups for the specified main group no
        /// </summary>
        /// <param name="mainGroupNo">The main group to get sub groups from</param>
        public List<LookupValue> GetSubGroupsFromMainGroup(int mainGroupNo) {
            return this.subGroupRepository.GetSubGroupsFromMainGroupNo(mainGroupNo);
        }

        /// <summary>
        /// Returns the sub group no for the specified sub group
        /// </summary>
        /// <param name="subGroup">The sub group to get the no for</param>
        public int? GetSubGroupNoFromSubGroup(string subGroup) {
            return this.subGroupRepository.GetSubGroupNoFromSubGroup(subGroup);
        }
    }
}
