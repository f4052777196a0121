using AutoMapper;

namespace Galvelin.Submission.PRIROTIA.Mappings
{
    using System.Linq;
    using System;
    using MappingProfiles;

    public static class AutoMapperConfigurationHelper
    {
        /// <summary>
        /// Configures the AutoMapper
        /// </summary>
        public static void Configure()
        {
            // Profiles are added inside the Initialize callback, so the whole set is registered
            // before the configuration is sealed.
            Mapper.Initialize(configuration =>
            {
                GetConfiguration(configuration);
            });
            // Throws at startup if any destination member of a registered map has no source, so a
            // new view model property without a mapping fails here rather than in the grid.
            Mapper.AssertConfigurationIsValid();
        }

        /// <summary>
        /// Gets the dynamic configuration for automapper.
        /// </summary>
        private static void GetConfiguration(IMapperConfigurationExpression configuration)
        {
            // The ViewModelMappingProfile is just a marker to know where to look for other profiles.
            foreach (var type in typeof(ViewModelMappingProfile).Assembly.GetTypes().Where(type => typeof(Profile).IsAssignableFrom(type)))
                configuration.AddProfile(Activator.CreateInstance(type) as Profile);   
        }
    }
}
