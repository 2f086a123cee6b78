using System;
using System.Reflection;

namespace SelvoRix
{
    /// <summary>
    /// An abstract class used to help with distance unit conversions.
    /// </summary>
    public abstract class AbstractDistanceConvert : IDistanceConvert
    {
        /// <summary>
        /// The units that this converter will convert to.
        /// </summary>
        private DistanceUnit outputUnits;

        /// <summary>
        /// The per hour abberviation.
        /// </summary>
        private string perHourAbbreviation;

        /// <summary>
        /// The unit abberiviation.
        /// </summary>
        private string unitsAbbreviation;

        /// <summary>
        /// The abstract convert method.
        /// </summary>
        /// <param name="inputUnits">The input units</param>
        /// <param name="units">The input's units.</param>
        /// <returns>The value of inputUnits converted into outputUnits.</returns>
        public abstract double Convert(double inputUnits, DistanceUnit units);

        /// <summary>
        /// Creates a new AbstractDistanceConvert with the given unit as the output
        /// unit.
        /// </summary>
        /// <param name="outputUnits">The units used by this converter.</param>
        public AbstractDistanceConvert(DistanceUnit outputUnits)
        {
            // Reads the per-hour text straight from the first matching member; a unit without a
            // PerHourAbberviation attribute fails here with an index error.
            Type type = typeof(DistanceUnit);
            MemberInfo[] members = type.GetMember(outputUnits.ToString());
            PerHourAbberviation abberviationAttribute =
                (PerHourAbberviation)members[0].GetCustomAttributes(typeof(PerHourAbberviation), false)[0];
            this.PerHourAbbreviation = abberviationAttribute.Abberviation;
            // The units abbreviation goes through the shared helper, which throws
            // ArgumentException when the attribute is missing.
            this.UnitsAbbreviation = DistanceConvertUtil.GetUnitsAbberviation(outputUnits);
            this.OutputUnits = outputUnits;
        }

        /// <summary>
        /// The output type of this converter.
        /// </summary>
        public DistanceUnit OutputUnits
        {
            get { return outputUnits; }
            private set { outputUnits = value; }
        }

        /// <summary>
        /// Gets the abbreviation of this type: mph, km/h
        /// </summary>
        public string PerHourAbbreviation
        {
            get { return perHourAbbreviation; }
            private set { perHourAbbreviation = value; }
        }

        /// <summary>
        /// Gets the unit type: mile, kilometer, etc 
        /// </summary>
        public string UnitsAbbreviation
        {
            get { return unitsAbbreviation; }
            private set { unitsAbbreviation = value; }
        }
    }

    /// <summary>
    /// Used to abbreviate values.
    /// </summary>
    public static class DistanceConvertUtil
    {
        /// <summary>
        /// Returns the correct impliment of an IDistanceConvert object for the given
        /// unit of type.
        /// </summary>
        /// <param name="units">The units type.</param>
        /// <returns>The IDistance convert impliing the correct logic for the given unit type.</returns>
        /// <exception cref="ArgumentException">
        /// Thrown when type has not been implemented.
        /// </exception>
        public static IDistanceConvert GetConvertFor(DistanceUnit units)
        {
            // Only Kilometer and Mile have converters; any new DistanceUnit member needs a case
            // here or callers get ArgumentException.
            IDistanceConvert convert = null;
            switch (units)
            {
                case DistanceUnit.Kilometer:
                    convert = new KilometerUnitConverter();
                    break;
                case DistanceUnit.Mile:
                    convert = new MileUnitConverter();
                    break;
                default:
                    throw new ArgumentException("Unhandled unit type.");
            }
            return convert;
        }


        /// <summary>
        /// Gets the given attribute for the given unit type.
        /// </summary>
        /// <param name="obj">The unit type to look under.</param>
        /// <param name="attributeType">The attribute to look for.</param>
        /// <returns>The attribute for the given unit type. </returns>
        /// <exception cref="ArgumentException">
        /// Thrown when the object given has an invalid member name or no name at all,
        /// or the attribute does not exist for this type.
        /// </exception>
        private static object GetAttrubte(Enum obj, Type attributeType)
        {
            // The null check comes first because the ToString call below would fail on null.
            if (obj == null) throw new ArgumentNullException("object cannot be null");
            Type type = obj.GetType();
            // Looks up the member by its name, so a combined or undefined enum value finds no
            // member and member[0] throws.
            MemberInfo[] member = type.GetMember(obj.ToString());
            if (member.Length > 1)
                throw new ArgumentException("More than one member named " + obj.ToString());
            object[] attributes = member[0].GetCustomAttributes(attributeType, false);
            // The message names the units abbreviation, but the same message is used for the
            // per-hour attribute too.
            if (attributes.Length <= 0)
                throw new ArgumentException("Units abberviation is undefined for object");
            object abbreviationAttribute = attributes[0];
            return abbreviationAttribute;
        }

        /// <summary>
        /// Gets the per hour abberviation of the given obj.
        /// </summary>
        /// <param name="obj">The obj to get the abberviation for.</param>
        /// <returns>The per hour abberviation of obj.</returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown when obj is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Thrown when obj does not have this attribute.
        /// </exception>
        public static string GetPerHourAbberviation(Enum obj)
        {
            object abbreviationAttribute = GetAttrubte(obj, typeof(PerHourAbberviation));
            // The cast succeeds because GetAttrubte only returns attributes of the requested type.
            PerHourAbberviation convert = (PerHourAbberviation)abbreviationAttribute;
            return convert.Abberviation;
        }

        /// <summary>
        /// Gets the units abberviation of the given obj.
        /// </summary>
        /// <param name="obj">The obj to get the abberviation for.</param>
        /// <returns>The units abberviation of obj.</returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown when obj is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Thrown when obj does not have this attribute.
        /// </exception>
        public static string GetUnitsAbberviation(Enum obj)
        {
            object abbreviationAttribute = GetAttrubte(obj, typeof(UnitsAbberviation));
            UnitsAbberviation convert = (UnitsAbberviation)abbreviationAttribute;
            return convert.Abberviation;
        }
    }

    /// <summary>
    /// Used to convert distances into miles.
    /// </summary>
    public class MileUnitConverter : AbstractDistanceConvert
    {
        /// <summary>
        /// The kilometers in a mile.
        /// </summary>
        private const double KMP_IN_MPH = 1.60934;

        /// <summary>
        /// Creates a new MileUnitConverter.
        /// </summary>
        public MileUnitConverter() : base(DistanceUnit.Mile) 
        { 
        }

        /// <summary>
        /// Converts the given inputUnits into miles.
        /// </summary>
        /// <param name="inputUnits">The units to convert.</param>
        /// <param name="inputType">The given input units type.</param>
        /// <returns>A double that is inputUnits converted into miles.</returns>
        public override double Convert(double inputUnits, DistanceUnit inputType)
        {
            // Distances already in miles are returned unchanged.
            switch (inputType)
            {
                case DistanceUnit.Mile:
                    return inputUnits;
                case DistanceUnit.Kilometer:
                    // Divides by kilometres per mile: 10 km gives about 6.2137 miles.
                    return inputUnits / KMP_IN_MPH;
            }

            // Reached only for units that have no case above; both converters must be given a case
            // for any new unit.
            throw new NotImplementedException("Unhandled unit type " + inputType);
        }
    }

    /// <summary>
    /// Used to convert distances into kilometers.
    /// </summary>
    public class KilometerUnitConverter : AbstractDistanceConvert
    {
        /// <summary>
        /// The kilometers in a mile.
        /// </summary>
        private const double KMP_IN_MPH = 1.60934;

        /// <summary>
        /// Creates a new KilometerUnitConverter.
        /// </summary>
        public KilometerUnitConverter() : base(DistanceUnit.Kilometer) 
        { 
        }

        /// <summary>
        /// Converts the given inputUnits into kilometers.
        /// </summary>
        /// <param name="inputUnits">The units to convert.</param>
        /// <param name="inputType">The given input units type.</param>
        /// <returns>A double that is inputUnits converted into kilometers.</returns>
        public override double Convert(double inputUnits, DistanceUnit inputType)
        {
            switch (inputType)
            {
                case DistanceUnit.Mile:
                    // Multiplies by kilometres per mile: 10 miles gives 16.0934 km.
                    return inputUnits * KMP_IN_MPH;
                case DistanceUnit.Kilometer:
                    return inputUnits;
            }

            throw new NotImplementedException("Unhandled unit type " + inputType);
        }
    }   
}
