/*
 * A quest list panel that can be refreshed and reports its quest category.
 */
using UnityEngine;

public interface IQuestListPanel
{
	void Refresh();

	QuestCategory category { get; }
}
