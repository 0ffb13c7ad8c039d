/*
 * Builds an AutoMapper IMapper from OrganizationProfile on first use and hands out the cached
 * instance afterwards.
 */
using AutoMapper;

namespace Top.Facebook.Data.MapperHelpers
{
    public class AutoMapperHelper
    {
        private static IMapper _autoMapper;
        public static IMapper AutoMapper
        {
            get
            {
                // Configuration is built on the first read of AutoMapper; later reads return the
                // stored mapper.
                if (_autoMapper == null)
                {
                    CreateMapper();
                }

                return _autoMapper;
            }
        }

        static void CreateMapper()
        {
            var config = new MapperConfiguration(cfg =>
            {
                cfg.AddProfile<OrganizationProfile>();
            });

            _autoMapper = config.CreateMapper();
        }
    }
}
