/*
 * A serializable record whose properties are set once by the constructor and have private setters.
 * DataContractSerializer can still fill them when a report is read back, because it works through
 * the DataMember attributes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// The content of the check and adjust report file (CnA.report): the instrument, the parameters before and after,
    /// the measured targets per station and the calculation's result.
    /// </summary>
    [DataContract]
    public class CaACollection
    {
        /// <summary>
        /// Stores the given references as they are, without copies or null checks, so later changes
        /// to the passed lists show through the properties.
        /// </summary>
        public CaACollection(SystemInfo systemInfo, DateTime date, List<CaAKinematicParameter> parametersBefore, List<CaAKinematicParameter> parametersAfter,
            IList<IList<CaATargetScanResult>> stationTargetLists, CaACalculationResult calculationResult, bool parametersSaved)
        {
            this.SystemInfo = systemInfo;
            this.Date = date;
            this.ParametersBefore = parametersBefore;
            this.ParametersAfter = parametersAfter;
            this.StationTargetLists = stationTargetLists;
            this.CalculationResult = calculationResult;
            this.ParametersSaved = parametersSaved;
        }

        [DataMember]
        public SystemInfo SystemInfo { get; private set; }

        [DataMember]
        public DateTime Date { get; private set; }

        [DataMember]
        public List<CaAKinematicParameter> ParametersBefore { get; private set; }

        [DataMember]
        public List<CaAKinematicParameter> ParametersAfter { get; private set; }

        /// <summary>
        /// Outer list: one entry per station; inner list: the target results measured at that
        /// station.
        /// </summary>
        [DataMember]
        public IList<IList<CaATargetScanResult>> StationTargetLists { get; private set; }

        [DataMember]
        public CaACalculationResult CalculationResult { get; private set; }

        [DataMember]
        public bool ParametersSaved { get; private set; }
    }
}
