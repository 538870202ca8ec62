/*
 * Models feature policy settings: each PolicySetupViewModel groups the Policy switches of one
 * feature, Policy.ValidatePolicy checks a single switch, and the Clone methods produce copies for
 * editing.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class Policy
    {
        public byte Id { get; set; }
        public string PolicyName { get; set; }
        public bool PolicyValue { get; set; }
        public byte FeatureId { get; set; }
        public double? BatchSize { get; set; }

        public void ValidatePolicy()
        {
            // Only policies 5, 25 and 32 need a BatchSize, and only when switched on; all other
            // ids and any switched-off policy pass without error.
            var determinePolicy = this;

            //Validate by ID
            if (determinePolicy.Id == 5
                || determinePolicy.Id == 25
                || determinePolicy.Id == 32)
            {
                if (determinePolicy.PolicyValue == true)
                {
                    if (determinePolicy.BatchSize == null)
                    {
                        throw new Application.Shared.Custom_Exceptions.ValidationException("", "Please enter number for", "( ", determinePolicy.PolicyName, " )");
                    }
                }
            }
        }

        public Policy Clone()
        {
            return (Policy)this.MemberwiseClone();
        }
    }

    public class PolicySetupViewModel
    {
        public byte Id { get; set; }
        public string FeatureName { get; set; }
        public byte DisplayType { get; set; }



        public List<Policy> Policies { get; set; }
        public PolicySetupViewModel Clone()
        {
            PolicySetupViewModel dto = (PolicySetupViewModel)this.MemberwiseClone();
            // Unlike Policy.Clone, this copies one level deeper: each policy is cloned into a new
            // list, so edits to the copy's policies leave the original untouched, and a null
            // Policies stays null.
            dto.Policies = dto.Policies != null ? dto.Policies.Select(v => v.Clone()).ToList() : null;

            return dto;
        }
    }

    public class DocumentTypeSetting
    {
        public byte DocumentTypeId { get; set; }
        public string DefaultTerm { get; set; }
        public string DefaultDescription { get; set; }
    }
}
