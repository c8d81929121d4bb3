namespace TalsaTix.Tool.Abstractions
{
    using TalsaTix.Tool.Abstractions.DomainModels;

    public interface IMasterConfigParameterService
    {
        /// <summary>
        /// Gets project configuration.
        /// </summary>
        /// <returns>Project configuration model</returns>
        ProjectConfigResponse GetProjectConfigs();

        /// <summary>
        /// Adds the config parameter value.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>True if config parameter fails</returns>
        MessageInfo AddConfigParameterValue(MasterConfigParameterValueDetail request);

        /// <summary>
        /// Adds the new configuration.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>True if master parameter not exists.</returns>
        MessageInfo AddNewConfiguration(MasterConfigParameterValueDetail request);

        /// <summary>
        /// Updates the master configuration with value.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>number of records affected.</returns>
        MessageInfo UpdateMasterConfigurationWithValue(ProjectConfiguration request);

        /// <summary>
        /// Deletes the master configuration.
        /// </summary>
        /// <param name="masterConfigId">The master configuration id.</param>
        /// <returns>true if master config deleted</returns>
        bool DeleteMasterConfiguration(long masterConfigId);
    }
}
