// SimpleSword: the program's thin wrapper over the SWORD Bible engine (BibleVerse and
// ScriptureBrowserCtrl call it through DllImport("SimpleSword.dll")).
#include <cstring>
#include <swmgr.h>
#include <swmodule.h>

using namespace sword;

static SWMgr *sManager = 0;
static SWModule *sModule = 0;

// Selects the module whose name or Abbreviation is vName; 0 when there is none.
extern "C" int SS_SetTranslation(const char *vName)
{
	if (!sManager) sManager = new SWMgr();
	for (ModMap::iterator it = sManager->Modules.begin(); it != sManager->Modules.end(); ++it)
	{
		const char *lAbbreviation = it->second->getConfigEntry("Abbreviation");
		if (!strcmp(it->second->getName(), vName) || (lAbbreviation && !strcmp(lAbbreviation, vName)))
		{
			sModule = it->second;
			return 1;
		}
	}
	return 0;
}

// Copies the text of the verse, such as "John 3:16", into vText: at most vMaxLen bytes with the
// terminator. The text is blank while no translation is selected.
extern "C" void SS_GetVerse(const char *vReference, char *vText, int vMaxLen)
{
	if (vMaxLen <= 0) return;
	vText[0] = 0;
	if (!sModule) return;
	sModule->setKey(vReference);
	strncpy(vText, sModule->renderText().c_str(), vMaxLen - 1);
	vText[vMaxLen - 1] = 0;
}
