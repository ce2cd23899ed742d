/*
 * Registers AutoMapper mappings in both directions between the tsbPayOffset entity and its DTO.
 */
using AutoMapper;
using tsbPayOffsetT.Domain;
using tsbPayOffsetT.Domain.DTOs;


namespace tsbPayOffsetT.Interface.AutoMapperProfile
{
    /// <summary>
    /// tsbPayOffset对象实体自动映射类
    /// </summary>
    public class tsbPayOffsetProfile : Profile
    {
        public tsbPayOffsetProfile()
        {
            CreateMap<tsbPayOffset, tsbPayOffsetDTO>();
            // The reverse map lets DTOs convert back into entities.
            CreateMap<tsbPayOffsetDTO, tsbPayOffset>();
        }
    }
}
