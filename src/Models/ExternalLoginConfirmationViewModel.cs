/*
 * Carries the user name entered when confirming an external login; a value is required.
 */
using System.ComponentModel.DataAnnotations;

namespace DA_Web.Models
{
    public class ExternalLoginConfirmationViewModel
    {
        [Required]
        [Display(Name = "User name")]
        public string UserName { get; set; }
    }
}
