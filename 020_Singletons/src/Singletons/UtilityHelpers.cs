/*
 * Two extension helpers: TryParseHex parses a string as hexadecimal into a long under the
 * invariant culture, and SetCar writes a lift car's ID into a review builder, using 0 when the car
 * is null.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using Newtonsoft.Json;

using System.Runtime.CompilerServices;

namespace Singletons
{
    public static class HexParsing
    {
        public static bool TryParseHex(this string value, out long result) {
            return System.Int64.TryParse(value, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out result);
        }
    }
}
namespace Singletons {
    public static class LiftReviewExtensions {
        public static ReviewBuilder SetCar(this ReviewBuilder builder, IXLAVO.Integriti.DbObjects.LiftCar car) {
            builder.Entity_5_ID = car != null ? car.ID : 0L;
            return builder;
        }
    }
}
