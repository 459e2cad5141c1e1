/*
 * Converts values between internal units (radians, meters, degrees Celsius, millibar) and the
 * display units chosen globally. SetUnits stores the four chosen units in static fields. Each
 * property switches on its field when read and returns a delegate for that unit, so a delegate
 * fetched earlier keeps its conversion even after SetUnits changes the units. A unit value without
 * a case throws NotImplementedException when the property is read, not when the delegate runs.
 */
using System;

namespace Alrinor.Scanning.View.Model {
    public static class ViewUnitConversions {
        /// <summary>
        /// Until SetUnits runs, each of these fields holds its enum type's default value.
        /// </summary>
        private static AngleUnit anglUnit;
        private static DistanceUnit distanceUnit;
        private static TemperatureUnit tempUnit;
        private static PressureUnit pressureUnit;

        /// <summary>
        /// Azimuth form wraps degrees into 0 to 360: for example, -π/2 rad gives -90, then 270. The
        /// Rad case returns its input unchanged, without any wrapping.
        /// </summary>
        public static Func<double, double> AzAngleFromRad {
            get {
                switch ( anglUnit ) {
                    case AngleUnit.Degree:
                        return ( e ) => {
                                   e *= 180 / Math.PI;

                                   // The loops remove any number of whole turns; exactly 360 stays
                                   // 360 because the second loop runs only above 360.
                                   while (e < 0)
                                   {
                                      e += 360;
                                   }
                                   while (e > 360)
                                   {
                                      e -= 360;
                                   }
                                   return e;
                        };
                    
                    case AngleUnit.Rad:
                        return ( e ) => {
                                   return e;
                        };
                    
                    default:
                        throw new NotImplementedException(anglUnit.ToString());
                }
            }
        }

        /// <summary>
        /// Signed form wraps degrees into -180 to 180: for example, 3π/2 rad gives 270, then -90.
        /// </summary>
        public static Func<double, double> AngleFromRad {
            get {
                switch ( anglUnit ) {
                    case AngleUnit.Degree:
                        return ( e ) => {
                                   e *= 180 / Math.PI;
                             
                                   while (e < -180)
                                   {
                                      e += 360;
                                   }
                                   while (e > 180)
                                   {
                                      e -= 360;
                                   }
                                   return e;
                        };
                    
                    case AngleUnit.Rad:
                        return ( e ) => {
                                   return e;
                        };
                    
                    default:
                        throw new NotImplementedException(anglUnit.ToString());
                }
            }
        }

        /// <summary>
        /// Inverse of AzAngleFromRad that yields radians in 0 to 2π: for example, -90 degrees gives
        /// -π/2, then 3π/2.
        /// </summary>
        public static Func<double, double> AzAngleToRad {
            get {
                switch (  anglUnit ) {
                    case AngleUnit.Degree:
                        return ( e ) => {
                            e *= Math.PI / 180;

                            while ( e < 0 ) {
                                e += 2 * Math.PI;
                            }
                            while ( e > 2 * Math.PI ) {
                                e -= 2 * Math.PI;
                            }
                            return e;
                        };

                    case AngleUnit.Rad:
                        return ( e ) => {
                            return e;
                        };

                    default:
                        throw new NotImplementedException( anglUnit.ToString() );
                }
            }
        }
       
        /// <summary>
        /// Signed inverse that wraps into -π to π: for example, 270 degrees gives 3π/2, then -π/2.
        /// </summary>
        public static Func<double, double> AngleToRad {
            get {
                switch (  anglUnit ) {
                    case AngleUnit.Degree:
                        return ( e ) => {
                            e *= Math.PI / 180;

                            while ( e < -Math.PI ) {
                                e += 2 * Math.PI;
                            }
                            while ( e > Math.PI ) {
                                e -= 2 * Math.PI;
                            }
                            return e;
                        };

                    case AngleUnit.Rad:
                        return ( e ) => {
                            return e;
                        };

                    default:
                        throw new NotImplementedException( anglUnit.ToString() );
                }
            }
        }

        /// <summary>
        /// Divides by meters per foot: 0.3048 for the international foot and 0.3048006096012192 for
        /// the US survey foot. For example, 1 m becomes about 3.2808 international feet.
        /// </summary>
        public static Func<double, double> DistanceFromMeter {
            get {
                switch ( distanceUnit ) {
                    case DistanceUnit.FeetUS:
                        return ( e ) => e / 0.3048006096012192;

                    case DistanceUnit.FeetInt:
                        return ( e ) => e / 0.3048;

                    case DistanceUnit.Meter:
                        return ( e ) => e;
                    
                    default:
                        throw new NotImplementedException( distanceUnit.ToString() );
                }
            }
        }

        /// <summary>
        /// Multiplies by the same per-foot factors, making it the exact inverse of
        /// DistanceFromMeter.
        /// </summary>
        public static Func<double, double> DistanceToMeter {
            get {
                switch ( distanceUnit ) {
                    case DistanceUnit.FeetUS:
                        return ( e ) => e * 0.3048006096012192;

                    case DistanceUnit.FeetInt:
                        return ( e ) => e * 0.3048;

                    case DistanceUnit.Meter:
                        return ( e ) => e;
                    
                    default:
                        throw new NotImplementedException( distanceUnit.ToString() );
                }
            }
        }

        public static Func<double, double> TemperatureFromCelsius {
            get {
                switch ( tempUnit ) {
                    case TemperatureUnit.Fahrenheit:
                        // e is a double, so e * 9 / 5 evaluates as (e * 9) / 5 rather than using
                        // an integer 9 / 5. For example, 100 °C gives 212 °F.
                        return ( e ) => e * 9 / 5 + 32;

                    case TemperatureUnit.Celsius:
                        return ( e ) => e;

                    default:
                        throw new NotImplementedException( tempUnit.ToString() );
                }
            }
        }

        public static Func<double, double> TemperatureToCelsius {
            get {
                switch ( tempUnit ) {
                    case TemperatureUnit.Fahrenheit:
                        // For example, 212 °F gives (212 - 32) * 5 / 9 = 100 °C.
                        return ( e ) => ( e - 32 ) * 5 / 9;

                    case TemperatureUnit.Celsius:
                        return ( e ) => e;

                    default:
                        throw new NotImplementedException( tempUnit.ToString() );
                }
            }
        }

        public static Func<double, double> PressureFromMbar {
            get {
                switch ( pressureUnit ) {
                    case PressureUnit.inHg:
                        // Factor in inches of mercury per millibar: 1013.25 mbar becomes about
                        // 29.92 inHg.
                        return ( e ) => e * 0.02952998751;

                    case PressureUnit.mbar:
                        return ( e ) => e;

                    default:
                        throw new NotImplementedException( pressureUnit.ToString() );
                }
            }
        }

        public static Func<double, double> PressureToMbar {
            get {
                switch ( pressureUnit ) {
                    case PressureUnit.inHg:
                        // Millibar per inch of mercury: 29.92 inHg becomes about 1013.2 mbar.
                        return ( e ) => e * 33.8638815; // equal 0.02952998751;

                    case PressureUnit.mbar:
                        return ( e ) => e;

                    default:
                        throw new NotImplementedException( pressureUnit.ToString() );
                }
            }
        }

        /// <summary>
        /// All four units are replaced together from the event arguments; delegates obtained before
        /// this call keep their previous conversion.
        /// </summary>
        public static void SetUnits( UnitChangedEventArgs args ) {
            anglUnit = args.AngleUnit;
            distanceUnit = args.DistanceUnit;
            pressureUnit = args.PressureUnit;
            tempUnit = args.TemperatureUnit;
        }
    }
}
