/*
 * Turns a Claim into a ClaimsViewModel of display strings. A missing patient, encounter start or
 * submission date becomes an empty string rather than failing. The configuration helper registers
 * this class as an AutoMapper profile after finding it by its assembly.
 */
using AutoMapper;
using Galvelin.Submission.PRIROTIA.Entities;
using Humanizer;
using Galvelin.Common.Extensions;

namespace Galvelin.Submission.PRIROTIA.Mappings.MappingProfiles
{
    /// <summary>
    /// Flattens a Claim into display strings for the claims grid.
    /// </summary>
    public class ViewModelMappingProfile : Profile
    {
        /// <summary>
        /// This constructor must stay public and parameterless because the helper creates each
        /// profile through Activator.CreateInstance.
        /// </summary>
        public ViewModelMappingProfile()
        {
            // ClaimsViewModel members not configured here are matched by name. Configure validates
            // the configuration at startup, so adding an unmatched view model property makes it
            // throw.
            CreateMap<Claim, ClaimsViewModel>()
                .ForMember(dest => dest.ClaimId, opt => opt.MapFrom(src => src.Id))
                .ForMember(dest => dest.Payer, opt => opt.MapFrom(src => src.PayerId))
                .ForMember(dest => dest.Tpa, opt => opt.MapFrom(src => src.TpaId))
                .ForMember(dest => dest.Status, opt => opt.MapFrom(src => src.Status.Humanize()))
                .ForMember(dest => dest.Description, opt => opt.MapFrom(src => src.StatusDescription))
                .ForMember(dest => dest.Patient, opt => opt.MapFrom(src => src.Patient == null ? string.Empty : src.Patient.FullName))
                .ForMember(dest => dest.MemberId, opt => opt.MapFrom(src => src.Patient == null ? string.Empty : src.Patient.InsuranceMemberId))
                .ForMember(dest => dest.Mrn, opt => opt.MapFrom(src => src.Patient == null ? string.Empty : src.Patient.Mrn))
                .ForMember(dest => dest.ClaimedAmount, opt => opt.MapFrom(src => src.Net.ToFormattedString(2, false)))
                .ForMember(dest => dest.EncounterStart, opt => opt.MapFrom(src => src.Encounter == null || !src.Encounter.StartDate.HasValue ? string.Empty : src.Encounter.StartDate.Value.ToFormattedString("dd-MMM-yyyy HH:mm")))
                .ForMember(dest => dest.SubmissionDate, opt => opt.MapFrom(src => !src.LastSubmissionDate.HasValue ? string.Empty : src.LastSubmissionDate.Value.ToFormattedString("dd-MMM-yyyy HH:mm")));
        }
    }
}
