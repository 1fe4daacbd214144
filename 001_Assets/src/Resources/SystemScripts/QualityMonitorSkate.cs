/*
 * Adds no members, so it keeps all behavior inherited from QualityMonitor.
 */
using UnityEngine;

public class QualityMonitorSkate : QualityMonitor {
	


}
