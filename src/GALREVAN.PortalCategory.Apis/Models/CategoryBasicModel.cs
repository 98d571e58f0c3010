/*
 * Defines the category shape that the subcategories endpoint maps its results into and that the
 * controller's response-type attributes declare. It inherits from BaseEntity. Every property it
 * adds except Id is nullable, so mapped categories may leave any of them unset.
 */
using GALREVAN.Framework.Entities;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Dynamic;

namespace GALREVAN.PortalArticle.Apis
{
    public class CategoryBasicModel : BaseEntity
    {
        public Guid Id { get; set; }

        public virtual string? Type { get; set; }

        public String? CompletePath { get; set; }

        public String? CompleteCode { get; set; }

        public String? CompleteName { get; set; }

        public virtual DateTime? PublishOnDate { get; set; }

        public virtual DateTime? PublishStartDate { get; set; }

        public virtual DateTime? PublishEndDate { get; set; }

        public int? Order { get; set; }

        public string? Code { get; set; }
        public string? Name { get; set; }
        public string? DisplayName { get; set; }
        public string? Detail { get; set; }

        public string? Description { get; set; }



    }
}
