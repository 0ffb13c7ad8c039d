/*
 * AutoMapper profile whose empty constructor registers no type maps.
 */
using AutoMapper;

namespace Top.Facebook.Data.MapperHelpers
{
    public class OrganizationProfile : Profile
    {
        public OrganizationProfile()
        {
        }
    }
}
