using AutoMapper;
using tsbPayOffsetT.Domain;
using tsbPayOffsetT.Domain.DTOs;


namespace tsbPayOffsetT.Interface.AutoMapperProfile
{
    public class tsbPayOffsetProfile : Profile
    {
        protected override void Configure()
        {
            // Maps run both ways, so a field added to only one type is silently left unset on the
            // other.
            Mapper.CreateMap<tsbPayOffset, tsbPayOffsetDTO>();
            Mapper.CreateMap<tsbPayOffsetDTO, tsbPayOffset>();
        }
    }
}
