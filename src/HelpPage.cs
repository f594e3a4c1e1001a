/*
 * Steps through help pages with wrap-around, selecting the matching tab and replaying the pop
 * animation. For example, with 3 pages, Next from page 2 returns to 0.
 */
using UnityEngine;

public class HelpPage : MonoBehaviour {
	public Animator pageAnim;
	public DCTab pageTab;
	
	private int currentPage;
	
	void OnEnable () {
		currentPage = 0;
		
		pageTab.TabSelect(0);
	}
	
	public void ButtonAct_Next () {
		currentPage++;
		if (currentPage >= pageTab.tabLength) {
			currentPage = 0;
		}
		
		pageTab.TabSelect(currentPage);
		// Normalized time 0 restarts the pop animation from its start, even if it is already
		// playing.
		pageAnim.Play("pop", -1, 0f);
	}
	
	public void ButtonAct_Prev () {
		currentPage--;
		if (currentPage < 0) {
			currentPage = pageTab.tabLength - 1;
		}
		
		pageTab.TabSelect(currentPage);
		pageAnim.Play("pop", -1, 0f);
	}
}
