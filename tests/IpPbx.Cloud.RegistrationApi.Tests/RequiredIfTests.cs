/*
 * Shows when RequiredIf demands a value: only while the named property holds the given value,
 * matched whether given as the enum or its name, and a reference to a property the object lacks is
 * reported on every validation.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using IpPbx.Cloud.RegistrationApi.DataAnnotations;
using IpPbx.Cloud.RegistrationApi.Model.Licensing;
using Xunit;

namespace IpPbx.Cloud.RegistrationApi.Tests {
    public class RequiredIfTests {
        public class Order {
            public ActivationType Type { get; set; }
            /// <summary>
            /// {0} is replaced by the property name, giving "EndDate needed".
            /// </summary>
            [RequiredIf(nameof(Type), ActivationType.Evaluation, ErrorMessage = "{0} needed")]
            public string EndDate { get; set; }
            [RequiredIf(nameof(Type), "Evaluation")]
            public string Contact { get; set; }
            [RequiredIf("Missing", 1)]
            public string Other { get; set; }
        }

        private static List<string> Errors(Order order) {
            var results = new List<ValidationResult>();
            Validator.TryValidateObject(order, new ValidationContext(order), results, true);
            return results.Select(r => r.ErrorMessage).ToList();
        }

        [Fact]
        public void RequiredOnlyWhenPropertyHasValue() {
            Assert.Equal(new[] { "unknown property Missing" }, Errors(new Order { Type = ActivationType.Standard }));
            // Contact = "" draws no error, so an empty string satisfies RequiredIf while null does
            // not; errors come in declaration order, EndDate before Other.
            Assert.Equal(new[] { "EndDate needed", "unknown property Missing" },
                Errors(new Order { Type = ActivationType.Evaluation, Contact = "" }));
        }

        // Without ErrorMessage the framework's required-field message is used.
        [Fact]
        public void DefaultMessageNamesTheField() {
            Assert.Contains("The Contact field is required.", Errors(new Order { Type = ActivationType.Evaluation, EndDate = "x" }));
        }
    }
}
