/*
 * Declares a controller template exposing left pedal, right pedal and slide axes.
 */
using UnityEngine;
using Rewired;

namespace Rewired {
	public interface IFlightPedalsTemplate : IControllerTemplate {
		IControllerTemplateAxis leftPedal { get; }
		IControllerTemplateAxis rightPedal { get; }
		IControllerTemplateAxis slide { get; }
	}
}
